/*
 * Fills a network set by hand with three minimal networks through InitializeForManualFill,
 * AddElement and ManualFillCompleted, in that order. It then checks lookup by index, name, unique
 * key and object, and the sorted copies the set hands out.
 */
using NET;
using Vector.COMdbLib;
using Xunit;

namespace COMdbLib.Tests
{
    public class SetTemplateTests
    {
        /// <summary>
        /// Implements IDBNetwork with just a name and a unique key; every other member is empty or
        /// null, which the set's lookups do not touch in this test.
        /// </summary>
        private sealed class FakeNetwork : IDBNetwork
        {
            public FakeNetwork(string name, uint uniqueKey) { Name = name; UniqueKey = uniqueKey; }
            public uint UniqueKey { get; }
            public string Name { get; }
            public string LongName => Name;
            public string Comment => string.Empty;
            public ISignalSet Signals => null;
            public IFrameOrPDUSet FrameOrPDUs => null;
            public INodeSet Nodes => null;
            public ISignalGroupSet SignalGroups => null;
            public IDatabase Database => null;
            public IAttributeAccess Attributes => null;
            public IMappedSignalSet MappedSignals => null;
        }

        // The manager fills its DBNetworks this way (VDBManagerImpl.SetupNetworkSet).
        [Fact]
        public void ManuallyFilledSetFindsByNameAndKeyAndGivesSortedCopies()
        {
            var powertrain = new FakeNetwork("Powertrain", 30);
            var body = new FakeNetwork("Body", 10);
            var chassis = new FakeNetwork("Chassis", 20);
            var set = new VDBNetworkSet();
            set.InitializeForManualFill();
            set.AddElement(powertrain);
            set.AddElement(body);
            set.AddElement(chassis);
            set.ManualFillCompleted();
            IDBNetworkSet networks = set;

            Assert.Equal(3u, networks.Count);
            // The indexer follows fill order, so index 1 is Body; index 3 is past the end and
            // yields null.
            Assert.Same(body, networks[1u]);
            Assert.Null(networks[3u]);
            Assert.Same(body, networks.GetDBNetworkByName("Body"));
            Assert.Null(networks.GetDBNetworkByName("Gateway"));
            Assert.Same(chassis, networks.GetObjectByUniqueKey(20));
            Assert.Null(networks.GetObjectByUniqueKey(40));
            Assert.True(networks.ContainsObject(powertrain));
            // Containment is not by name and key: a new network with the same name and key is not
            // found.
            Assert.False(networks.ContainsObject(new FakeNetwork("Body", 10)));

            IDBNetworkSet ascending = networks.GetDBNetworksSortedByName(true);
            IDBNetworkSet descending = networks.GetDBNetworksSortedByName(false);
            Assert.Equal(new IDBNetwork[] { body, chassis, powertrain }, ascending);
            Assert.Equal(new IDBNetwork[] { powertrain, chassis, body }, descending);
            // Asking again for the same order returns the same set object, and that sorted copy
            // answers name lookups itself.
            Assert.Same(ascending, networks.GetDBNetworksSortedByName(true));
            Assert.Same(chassis, ascending.GetDBNetworkByName("Chassis"));
            // The sorted views are copies: the set keeps its fill order.
            Assert.Equal(new IDBNetwork[] { powertrain, body, chassis }, networks);
        }
    }
}
