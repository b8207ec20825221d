/*
 * Exercises manager creation and teardown, the master client shared by all managers of the
 * process, and network info sets built by hand. Managers made with CreateDBManagerEx(true) keep
 * the master client alive between them. A callback registered through any manager stays visible
 * there until the last such manager is deleted. Because that state is process-wide, these tests
 * sit in a collection with parallel runs switched off.
 */
using Vector.COMdbLib;
using Xunit;

namespace COMdbLib.Tests
{
    // The master client is process-wide: these tests run alone.
    [CollectionDefinition("MasterClient", DisableParallelization = true)]
    public class MasterClientCollection
    {
    }

    /// <summary>
    /// Joining this collection keeps these tests from running at the same time as other test
    /// classes.
    /// </summary>
    [Collection("MasterClient")]
    public unsafe class ManagerTests
    {
        /// <summary>
        /// Does nothing when called; the test only compares its identity with what the master
        /// client returns.
        /// </summary>
        private class AssertCallback : IAssertCallback
        {
            public void Assert(string exp, string file, uint line)
            {
            }
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        [InlineData(true, false)]
        public void CreatedManagerReportsVersionAndDisposes(bool useEx, bool isMasterClient)
        {
            // The rows cover the plain factory and the extended one with and without the master
            // flag; each must give version 2.3.8 and empty sets.
            IDBManager manager = useEx ? COMdbLibModule.CreateDBManagerEx(isMasterClient) : COMdbLibModule.CreateDBManager();
            Assert.NotNull(manager);
            uint major = 0, minor = 0, build = 0;
            string versionString = null;
            manager.GetVersionInfo(ref major, ref minor, ref build, ref versionString);
            Assert.Equal(2u, major);
            Assert.Equal(3u, minor);
            Assert.Equal(8u, build);
            Assert.Equal("2.3.8", versionString);
            Assert.Equal(0u, manager.Databases.Count);
            Assert.Equal(0u, manager.DBNetworks.Count);
            Assert.Equal(0u, manager.EnvVars.Count);
            manager.Delete();
        }

        [Fact]
        public void MasterClientLivesUntilTheLastMasterManagerIsDeleted()
        {
            // Two master managers and one plain manager exist at once, and they report the same
            // configuration value.
            IDBManager first = COMdbLibModule.CreateDBManagerEx(true);
            IDBManager second = COMdbLibModule.CreateDBManagerEx(true);
            IDBManager plain = COMdbLibModule.CreateDBManager();
            long configuration = first.Configuration;
            Assert.Equal(configuration, plain.Configuration);
            AssertCallback callback = new AssertCallback();
            // The callback is registered through the plain manager, yet it is read back from the
            // master client.
            plain.RegisterAssertCallback(callback);
            // The second master manager still exists, so the master client keeps the callback
            // until that one is deleted too.
            first.Delete();
            Assert.Same(callback, Module1.GetMasterClientInterface(Module1.GetMasterClientInstance()).GetAssertCallback());
            second.Delete();
            Assert.Null(Module1.GetMasterClientInterface(Module1.GetMasterClientInstance()).GetAssertCallback());
            // Applying the configuration value read back clears the holder's key; the value itself stays.
            plain.SetConfiguration(configuration);
            // The -> access to m_Key is why the class is declared unsafe.
            Assert.Equal(0L, Module1.GetManagerHolderInstance()->m_Key);
            Assert.Equal(configuration, plain.Configuration);
            plain.Delete();
        }

        [Fact]
        public void EmptyNetworkInfoSetTakesFindsAndDropsNetworkInfos()
        {
            IDBManager manager = COMdbLibModule.CreateDBManager();
            INetworkInfoSet infos = manager.CreateEmptyNetworkInfoSet();
            INetworkInfo can = infos.CreateAndAddNetworkInfo();
            Assert.Equal(string.Empty, can.DatabaseFile);
            Assert.False(can.DoNormalization);
            Assert.Equal(UpdateBitPositionCalculationConfiguration.NoUpdateBitPositionCalculation, can.CalculateUpdateBit);
            Assert.Equal(LINChannelPostfixConfiguration.DisableLINChannelPostfix, can.UseLINChannelPostfix);
            Assert.Equal(EncodingForNETStringConversionsConfiguration.MachineDefault, can.EncodingForNETStringConversions);
            Assert.Equal(OpenDatabaseResult.OpenResultUnspec, can.OpenResult);
            can.NetworkName = "CAN1";
            // An info created in another set can be added here and is then found by name and by
            // unique key.
            INetworkInfo lin = manager.CreateEmptyNetworkInfoSet().CreateAndAddNetworkInfo();
            lin.NetworkName = "LIN1";
            infos.AddNetworkInfo(lin);
            Assert.Equal(2u, infos.Count);
            Assert.Same(lin, infos.GetNetworkInfoByNetworkName("LIN1"));
            Assert.Same(lin, infos.GetObjectByUniqueKey(lin.UniqueKey));
            // Removal succeeds once; a second removal returns false, and both lookups return null.
            Assert.True(infos.RemoveNetworkInfo(lin));
            Assert.False(infos.RemoveNetworkInfo(lin));
            Assert.Null(infos.GetObjectByUniqueKey(lin.UniqueKey));
            Assert.Null(infos.GetNetworkInfoByNetworkName("LIN1"));
            Assert.Same(can, infos[0u]);
            manager.Delete();
        }
    }
}
