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
        internal static void Init<T>(ref T refIF, ref int initialized, T value) where T : class
        {
            refIF = value;
            Interlocked.Exchange(ref initialized, 1);
        }
    }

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
