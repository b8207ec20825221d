/*
 * Wraps an unmanaged LIN schedule table record, reached through m_pLINScheduleTable, and exposes
 * its name, bus, slots and cycle time as managed properties. Setup runs in stages:
 * InitializeDataLink stores the pointer, and InitializeEnvironment reads the name and registers a
 * LateInitMediator. When that mediator's DoLateInitialization is called,
 * InternalDoLateInitialization resolves the bus, builds the slot set, sums the slot delays into
 * CycleTime and may append a channel postfix to the name. Until that late stage runs, Slots is
 * null and CycleTime is 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using InternalStorage;
using DataManagement;
#pragma warning disable 1591

namespace NET
{
#region VLINScheduleTable
    internal class LINScheduleTableBase
        : VCOMdbLibObjectImpl
            , IDisposable
    {
		#region Fields

        /// <summary>
        /// Points into unmanaged storage and is null until InitializeDataLink runs. Later steps
        /// dereference it, so InitializeDataLink must come first.
        /// </summary>
        private unsafe InternalStorage.LIN.LINScheduleTable* m_pLINScheduleTable;

        private String m_Name;

        private Double m_CycleTime;

        private ILINScheduleTableSlotSet m_LINScheduleTableSlotSet;

        private readonly LinBusHolder m_LINBus;

        private LateInitMediator m_LateInitMediator;
        #endregion
        #region Constructor

        public unsafe LINScheduleTableBase()
        {
            m_pLINScheduleTable = null;
            m_LINBus = new LinBusHolder();
            // The mediator is created up front, holding a reference back to this object, so
            // InitializeEnvironment can register it.
            m_LateInitMediator = new LateInitMediator(this);
        }

        #endregion
		#region ILINScheduleTable-properties
        
        public virtual String Name
        {
            get { return (m_Name); }
        }

        public virtual ILINBus LINBus
        {
            get { return (m_LINBus.Get()); }
        }

        public virtual ILINScheduleTableSlotSet Slots
        {
            get
            {
                return m_LINScheduleTableSlotSet;
            }
        }

        public virtual Double CycleTime
        {
            get 
            { 
                return (m_CycleTime);
            }
        }
		#endregion
        #region Public methods

        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // The bus must be set before the postfix check below, which reads it through the
            // LINBus property.
            m_LINBus.Init((ILINBus)GetPoolObject(m_pLINScheduleTable->LINBus));
            VLINScheduleTableSlotSet slots = new VLINScheduleTableSlotSet();
            slots.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pLINScheduleTable->Slots);
            m_LINScheduleTableSlotSet = slots;

            // Must run after the slot set is assigned, because it enumerates Slots.
            DetermineCycleTime();

            String strPostfix = null;
            // All three tests must pass: the postfix option is nonzero, the bus call reports
            // PropertyOK, and the string is non-empty. For a name Sched1 and a postfix CH2, the
            // name becomes Sched1_CH2.
            if ((lateInitInfos.IsLINChannelPostfixActive != 0)
                && (LINBus.GetLINChannelPostfix(ref strPostfix).PropertyOK)
                && (strPostfix.Length > 0))
            {
                StringBuilder refNamePostfix = new StringBuilder(this.Name);
                refNamePostfix.Append("_");
                refNamePostfix.Append(strPostfix);
                m_Name = refNamePostfix.ToString();
            }
        }

        public void ReservedHook()
        {
        }

        #endregion
        #region Protected methods

        protected void DetermineCycleTime()
        {
            // Sums SlotDelay over every slot. An empty slot set gives 0, and delays of 10, 20 and
            // 5 give 35.
            IEnumerator<ILINScheduleTableSlot> refSlotEnum = Slots.GetEnumerator();

            double dCycleTime = 0;

            try
            {
                while (refSlotEnum.MoveNext())
                {
                    dCycleTime += refSlotEnum.Current.SlotDelay;
                }
            }
            finally
            {
                // The finally block disposes the enumerator even if reading a slot throws.
                if (refSlotEnum != null)
                {
                    refSlotEnum.Dispose();
                }
            }
            
            m_CycleTime = dCycleTime;
        }
        
        #endregion
        #region IDisposable

        /// <summary>
        /// Only the disposing path does any work, releasing the bus holder in a finally block. A
        /// call with false does nothing here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {

                }
                finally
                {
                    m_LINBus.Dispose();
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #region InitializeDataLink
        public unsafe void InitializeDataLink(InternalStorage.LIN.LINScheduleTable* dataStruct)
        {
            base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
            m_pLINScheduleTable = dataStruct;
        }

        /// <summary>
        /// Hides the base method with new. The base call comes first; the name is then read from
        /// the C string the data link points to, so InitializeDataLink must already have run.
        /// </summary>
        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pLINScheduleTable->Name);
            // Registering the mediator is what allows the late stage to run later.
            AddLateInitObject(m_LateInitMediator);
        }

        #endregion

        #region Inner classes
        /// <summary>
        /// Separate object implementing IBusinessObjectLateInitNET that forwards the late-init
        /// callback to the owning schedule table.
        /// </summary>
        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            LINScheduleTableBase m_ObjImpl;
            public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }

            public LateInitMediator(LINScheduleTableBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }
        #endregion

    }
#endregion
}
#pragma warning restore 1591
