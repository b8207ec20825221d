using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using DataManagement;
using InternalStorage.LIN;
using NET;
using Vector.COMdbLib;
using Xunit;

namespace COMdbLib.Tests
{
    public class ScheduleTableSlotDataByteTests
    {
        // AssignFrameIdRange {node, 1} without explicit PIDs (LIN 2.1 node configuration, SID 0xB7):
        // the PIDs come from the node's configurable frames 1..4, frames that do not exist give 0xFF.
        [Fact]
        public unsafe void AssignFrameIdRangeSlotDerivesProtectedIdsFromConfigurableFrames()
        {
            uint[] frameIds = { 0x3D, 0x01, 0x02 }; // protected IDs 0x7D, 0xC1, 0x42
            IConfigurableFrameSet frames = Fake<IConfigurableFrameSet>.Create((member, args) =>
                member == "get_Count" ? (object)(uint)frameIds.Length : ConfigurableFrame(frameIds[(uint)args[0]]));
            ILINSlaveNode node = Fake<ILINSlaveNode>.Create((member, args) =>
                member == "get_ConfiguredNAD" ? (object)0x0Au : frames);

            AssignFrameIdRangeSlot record = new AssignFrameIdRangeSlot();
            record.FrameIndex = 1;
            record.IsAvailable = 0; // no PID given in the database
            TestRangeSlot slot = new TestRangeSlot(node);
            slot.InitializeDataLink(&record);
            ((VCOMdbLibObjectImpl)slot).InitializeEnvironment(null, new TestEnvironment());
            slot.InternalDoLateInitialization(null);

            Assert.Equal(new byte[] { 0x0A, 0x06, 0xB7, 0x01, 0xC1, 0x42, 0xFF, 0xFF }, slot.GetDataBytes());
            ushort pid = 0;
            Assert.True(slot.GetFramePID1(ref pid).PropertyIsDefault);
            Assert.Equal(0xC1, pid);
            Assert.Equal(0x7D, Module1.ComputeIdWithParity(0x3D));
        }

        private static IConfigurableFrame ConfigurableFrame(uint frameId)
        {
            ILINFrame frame = Fake<ILINFrame>.Create((member, args) => frameId);
            return Fake<IConfigurableFrame>.Create((member, args) => frame);
        }

        private class TestRangeSlot : VAssignFrameIdRangeSlot
        {
            private readonly ILINSlaveNode m_Node;
            public TestRangeSlot(ILINSlaveNode node) { m_Node = node; }
            public override ILINSlaveNode LINSlaveNode => m_Node;
        }

        private class TestEnvironment : IDatabaseEnvironmentNET
        {
            private static IOptionalPropertyResult Result(string answer) =>
                Fake<IOptionalPropertyResult>.Create((member, args) => member == answer || (member == "get_PropertyOK" && answer != "get_PropertyNotAvailable"));
            public bool IsDatabaseInvalid() => false;
            public IOptionalPropertyResult GetOptionalPropertyResult_Available() => Result("get_PropertyAvailableInDatabase");
            public IOptionalPropertyResult GetOptionalPropertyResult_Default() => Result("get_PropertyIsDefault");
            public IOptionalPropertyResult GetOptionalPropertyResult_NotAvailable() => Result("get_PropertyNotAvailable");
            public ILinearEncoding GetStandardLinearEncoding() => throw new NotSupportedException();
            public string GetEmptyString() => string.Empty;
            public bool MustUseMachineDefaultEncodingForStringConversion() => false;
            public Encoding GetEncodingForStringConversion() => Encoding.Default;
        }

        // Interface fake answering every call by member name (property getters are "get_X").
        private class Fake<T> : RealProxy
        {
            private readonly Func<string, object[], object> m_Answer;
            private Fake(Func<string, object[], object> answer) : base(typeof(T)) { m_Answer = answer; }
            public static T Create(Func<string, object[], object> answer) => (T)new Fake<T>(answer).GetTransparentProxy();
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                return new ReturnMessage(m_Answer(call.MethodName, args), args, args.Length, call.LogicalCallContext, call);
            }
        }
    }
}
