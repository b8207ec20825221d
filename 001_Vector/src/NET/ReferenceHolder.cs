using System;
using System.Threading;
using DataManagement;

namespace NET
{
    // The one mechanism behind the reference holders of the FlexRay, XCP and FIBEX+ wrappers (FlexRayClusterHandle,
    // FlexRayControllerHandle, FlexRayWakeUpHandle, FlexRayPDUWrapper, MappedSignalWrapper, FlexRayTimeRangeHolder ...):
    // each keeps the referenced object in its m_refIF and the state in its m_bInitialized; its Init stores both here, its
    // Get returns m_refIF. The wrappers call Init in their late initialisation (all NET objects exist then).
    internal static class ReferenceHolder
    {
        /// <summary>
        /// Stores the reference before setting the flag. Interlocked.Exchange is a full fence, so
        /// code that sees the flag at 1 through an interlocked read also sees the reference.
        /// </summary>
        internal static void Init<T>(ref T refIF, ref int initialized, T value) where T : class
        {
            refIF = value;
            Interlocked.Exchange(ref initialized, 1);
        }
    }

    // The holders of one interface reference that have no code of their own (FlexRayClusterHandle, FlexRayWakeUpHandle,
    // MappedSignalWrapper, LinMasterNodeBase, SignalHolder): the same template as LinBusHolder, once.
    internal class ReferenceHolder<T> : IDisposable where T : class
    {
        private int m_bInitialized;
        private T m_refIF;

        public void Init(T refIF)
        {
            ReferenceHolder.Init(ref m_refIF, ref m_bInitialized, refIF);
        }

        public T Get()
        {
            // Null until Init has run.
            return m_refIF;
        }

        /// <summary>
        /// Returns 1 once Init has run, 0 before.
        /// </summary>
        public int IsInitialized()
        {
            int initialized = 0;
            Interlocked.Exchange(ref initialized, m_bInitialized);
            return initialized;
        }

        /// <summary>
        /// Nothing to release here. Derived holders override this if they own something.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class FlexRayClusterHandle : ReferenceHolder<Vector.COMdbLib.IFlexRayCluster> { }
    internal class FlexRayWakeUpHandle : ReferenceHolder<Vector.COMdbLib.IFlexRayWakeUp> { }
    internal class MappedSignalWrapper : ReferenceHolder<Vector.COMdbLib.IMappedSignal> { }
    internal class LinMasterNodeBase : ReferenceHolder<Vector.COMdbLib.ILINMasterNode> { }
    internal class SignalHolder : ReferenceHolder<Vector.COMdbLib.ISignal> { }

    // Late initialisation of a wrapper without a LateInitMediator of its own: forwards to the wrapper's
    // InternalDoLateInitialization (registered in its InitializeEnvironment with AddLateInitObject).
    internal class LateInitForwarder : IBusinessObjectLateInitNET
    {
        private readonly Action<ILateInitInfos> m_DoLateInitialization;

        public LateInitForwarder(Action<ILateInitInfos> doLateInitialization)
        {
            m_DoLateInitialization = doLateInitialization;
        }

        public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
        {
            m_DoLateInitialization(lateInitInfos);
        }
    }
}
