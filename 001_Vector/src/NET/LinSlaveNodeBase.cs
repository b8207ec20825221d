/*
 * Exposes one LIN slave node record from the database pool as a managed object. Fixed fields are
 * read straight through an unmanaged pointer, and members that refer to other objects are built
 * later. Setup runs in order: InitializeDataLink stores the record pointer, then
 * InitializeEnvironment copies the protocol version string and registers a LateInitMediator. The
 * mediator's DoLateInitialization calls InternalDoLateInitialization, which resolves the bus, the
 * response error signal and the frame, bitrate, SID and NAD sets, and feeds the last three into a
 * VNCFSpecialNodeValues. The optional-property getters test a bit in usedOptionals and then one in
 * mandatoryOptionals to choose between Available, Default and NotAvailable results.
 */
using System.Runtime.InteropServices;

using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  /// <summary> LIN specific slave node properties</summary>
  internal unsafe class LinSlaveNodeBase : LINNodeBase
  {
    /// <summary>
    /// Points into the pool record. It is null until InitializeDataLink, and every getter that
    /// dereferences it depends on that call.
    /// </summary>
    private InternalStorage.LIN.LINSlaveNode* m_pLINSlaveNode;
    /// <summary>
    /// Filled from the record's bus reference in InternalDoLateInitialization and released in
    /// Dispose.
    /// </summary>
    private readonly LinBusHolder m_LINBus;
    private readonly SignalHolder m_ResponseErrorSignal;
    /// <summary>
    /// This field and the NCF fields below are assigned only in InternalDoLateInitialization. Their
    /// getters return them unchanged, so before that they return null.
    /// </summary>
    private ISignalSet m_FaultStateSignals;
    private IConfigurableFrameSet m_ConfigurableFrames;
    /// <summary>
    /// Copied once from the record's C string in InitializeEnvironment. It is not refreshed
    /// afterwards.
    /// </summary>
    private string m_ProtocolVersion;
    private INCFBitrateSet m_NCFBitrateSet;
    private INCFSIDSet m_NCFSIDSet;
    private INCFNADSet m_NCFNADSet;
    private INCFSpecialNodeValues m_NCFSpecialNodeValues;
    /// <summary>
    /// Built on the first read of TxFrameOrPDUs or RxFrameOrPDUs and reused after that.
    /// </summary>
    private IFrameOrPDUSet m_TxFrameOrPDUs;
    private IFrameOrPDUSet m_RxFrameOrPDUs;
    private LateInitMediator m_LateInitMediator;

    public LinSlaveNodeBase()
    {
      m_pLINSlaveNode = null;
      m_LINBus = new LinBusHolder();
      m_ResponseErrorSignal = new SignalHolder();
      // Created here so that InitializeEnvironment has an object to register for late
      // initialization.
      m_LateInitMediator = new LateInitMediator(this);
    }


    /// <summary> Set of frames/PDUs sent by the node</summary>
    public override IFrameOrPDUSet TxFrameOrPDUs
    {
      get
      {
        // The first read builds the set of sent frames for this node's bus (the true flag) and
        // caches it. It reads LINBus, whose holder is filled in InternalDoLateInitialization.
        if (m_TxFrameOrPDUs == null)
          m_TxFrameOrPDUs = CreateFrameOrPDUSet(LINBus, true);
        return m_TxFrameOrPDUs;
      }
    }

    /// <summary> Set of frames/PDUs the node has to receive</summary>
    public override IFrameOrPDUSet RxFrameOrPDUs
    {
      get
      {
        // Same as TxFrameOrPDUs, but with the false flag for received frames, cached in its own
        // field.
        if (m_RxFrameOrPDUs == null)
          m_RxFrameOrPDUs = CreateFrameOrPDUSet(LINBus, false);
        return m_RxFrameOrPDUs;
      }
    }

    /// <summary> A subfield of ConfiguredNAD_Optional</summary>
    public virtual uint ConfiguredNAD => m_pLINSlaveNode->nad;

    /// <summary> LIN bus the node is connected to</summary>
    public virtual ILINBus LINBus => m_LINBus.Get();

    /// <summary> LIN Protocol version (only present if base protocol version or Variant is not set)</summary>
    public virtual string ProtocolVersion => m_ProtocolVersion;

    /// <summary> Signals representing events in the node, such as response errors</summary>
    public virtual ISignal ResponseErrorSignal => m_ResponseErrorSignal.Get();

    /// <summary> A subset of the events in the node signaling that some fault has been detected and the node has entered an internal error state</summary>
    public virtual ISignalSet FaultStateSignals => m_FaultStateSignals;

    /// <summary> Set of configurable frames a slave node has according to its mandatory and optional properties</summary>
    public virtual IConfigurableFrameSet ConfigurableFrames => m_ConfigurableFrames;

    public virtual INCFSpecialNodeValues NCFSpecialNodeValues {
      get
      {
        return m_NCFSpecialNodeValues;
      }
    }

    /// <summary>
    /// Uses bit 1 of both flag words. If usedOptionals has the bit, functionId is returned as
    /// Available. Otherwise, if mandatoryOptionals has it, the same field is returned as Default.
    /// Otherwise the result is NotAvailable and valueOut is left unchanged. Example: usedOptionals
    /// = 0 and mandatoryOptionals = 1 give valueOut = functionId and a Default result.
    /// </summary>
    public virtual IOptionalPropertyResult GetFunctionID(ref uint valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 1) == 0)
      {
        if ((pLSN->mandatoryOptionals & 1) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->functionId;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->functionId;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    /// <summary>
    /// Same three-way choice on bit 2, for initialNad.
    /// </summary>
    public virtual IOptionalPropertyResult GetInitialNAD(ref uint valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 2) == 0)
      {
        if ((pLSN->mandatoryOptionals & 2) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->initialNad;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->initialNad;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    /// <summary>
    /// Same pattern on bit 4, for j2602ResponseTolerance. The Default and Available branches copy
    /// the same field.
    /// </summary>
    public virtual IOptionalPropertyResult GetJ2602ResponseTolerance(ref double valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 4) == 0)
      {
        if ((pLSN->mandatoryOptionals & 4) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->j2602ResponseTolerance; ;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->j2602ResponseTolerance;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    /// <summary>
    /// This getter and the ones down to GetVariant repeat the pattern with bits 8, 16, 32, 64, 128
    /// and 256, the same bit in both words, for nAsTimeOut, nCrTimeOut, p2Min, stMin, supplierId
    /// and variant.
    /// </summary>
    public virtual IOptionalPropertyResult GetNAsTimeout(ref double valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 8) == 0)
      {
        if ((pLSN->mandatoryOptionals & 8) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->nAsTimeOut;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->nAsTimeOut;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public virtual IOptionalPropertyResult GetNCrTimeout(ref double valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 16) == 0)
      {
        if ((pLSN->mandatoryOptionals & 16) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->nCrTimeOut;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->nCrTimeOut;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public virtual IOptionalPropertyResult GetP2Min(ref double valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 32) == 0)
      {
        if ((pLSN->mandatoryOptionals & 32) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->p2Min;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->p2Min;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public virtual IOptionalPropertyResult GetSTMin(ref double valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 64) == 0)
      {
        if ((pLSN->mandatoryOptionals & 64) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->stMin;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->stMin;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public virtual IOptionalPropertyResult GetSupplierID(ref uint valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 128) == 0)
      {
        if ((pLSN->mandatoryOptionals & 128) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->supplierId;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->supplierId;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    /// <summary>
    /// Bit 256 in both words. Example: usedOptionals = 256 returns variant as Available, whatever
    /// mandatoryOptionals holds.
    /// </summary>
    public virtual IOptionalPropertyResult GetVariant(ref uint valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 256) == 0)
      {
        if ((pLSN->mandatoryOptionals & 256) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->variant;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->variant;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    /// <summary>
    /// Read directly from the record, with no optional-flag check.
    /// </summary>
    public virtual LINBaseProtocolVersion BaseProtocolVersion {
      get
      {
        return m_pLINSlaveNode->baseProtocolVersion;
      }
    }

    /// <summary>
    /// The two words are tested at different bits here. Available needs bit 4096 of usedOptionals;
    /// Default needs bit 2048 of mandatoryOptionals. Example: used = 0 and mandatory = 2048 give
    /// Default with valueOut = nad. The ConfiguredNAD property reads the same nad field with
    /// neither test.
    /// </summary>
    public virtual IOptionalPropertyResult GetConfiguredNAD(ref uint valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 4096) == 0)
      {
        if ((pLSN->mandatoryOptionals & 2048) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->nad;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->nad;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();

    }

    public void ReservedSlaveNodeHookA()
    {

    }

    /// <summary> Method to finish object initialization. This method must only be called by the late initialization support methods.</summary>
    public void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
    {
      // The bus and response error signal are pool references that GetPoolObject maps to their
      // managed objects. Until this runs, the holders have not been initialized.
      m_LINBus.Init((ILINBus)GetPoolObject(m_pLINSlaveNode->m_LINNode.LINBus));
      m_ResponseErrorSignal.Init((ISignal)GetPoolObject(m_pLINSlaveNode->ResponseErrorSignal));
      // Each set is filled completely and only then assigned to its field, so a field is either
      // null or a filled set.
      VSignalSet faultStateSignals = new VSignalSet();
      FillSet(faultStateSignals, &m_pLINSlaveNode->FaultStateSignals);
      m_FaultStateSignals = faultStateSignals;
      VConfigurableFrameSet configurableFrames = new VConfigurableFrameSet();
      configurableFrames.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pLINSlaveNode->ConfigurableFrames);
      m_ConfigurableFrames = configurableFrames;
      VNCFBitrateSet bitrates = new VNCFBitrateSet();
      bitrates.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pLINSlaveNode->Bitrates);
      m_NCFBitrateSet = bitrates;
      VNCFSIDSet sids = new VNCFSIDSet();
      sids.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pLINSlaveNode->SIDs);
      m_NCFSIDSet = sids;
      VNCFNADSet nads = new VNCFNADSet();
      nads.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pLINSlaveNode->NADs);
      m_NCFNADSet = nads;
      VNCFSpecialNodeValues specialNodeValues = new VNCFSpecialNodeValues();
      // Must follow the three NCF sets above, because it receives those instances and exposes them
      // as Bitrates, SIDs and NADs.
      specialNodeValues.Initialize(m_pLINSlaveNode, m_DatabaseEnvironmentNET, m_NCFBitrateSet, m_NCFSIDSet, m_NCFNADSet);
      m_NCFSpecialNodeValues = specialNodeValues;

      // ECU-Name is extended with the LIN channel postfix when specified
      string linChannelPostfix = null;
      // The && chain short-circuits. The postfix is fetched only when it is not disabled, and
      // Length is read only once PropertyOK is true. Example: Name "Door" with postfix "LIN1"
      // becomes "Door_LIN1"; an empty postfix leaves the name as it is.
      if (lateInitInfos.IsLINChannelPostfixActive != ILateInitInfos.LINChannelPostfixConfiguration.kDisableLINChannelPostfix
          && LINBus.GetLINChannelPostfix(ref linChannelPostfix).PropertyOK
          && linChannelPostfix.Length > 0)
      {
        m_Name = Name + "_" + linChannelPostfix;
      }
    }

    public void InitializeDataLink(InternalStorage.LIN.LINSlaveNode* dataStruct)
    {
      // The base receives the same record as a generic PoolObject. The typed pointer is kept here
      // for slave-specific fields.
      base.InitializeDataLink((PoolObject*)dataStruct);

      m_pLINSlaveNode = dataStruct;
    }

    /// <summary>
    /// Declared new rather than override, so it runs only when called through a
    /// LinSlaveNodeBase-typed reference. It dereferences m_pLINSlaveNode, so InitializeDataLink
    /// must come first.
    /// </summary>
    public new void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
      base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
      m_ProtocolVersion = GetStringFromCString(m_pLINSlaveNode->ProtocolVersion);
      // Registers the mediator so that InternalDoLateInitialization runs later through
      // DoLateInitialization.
      AddLateInitObject(m_LateInitMediator);
    }

    /// <summary>
    /// When disposing, base disposal runs first, then the signal holder, then the bus holder. The
    /// nested finally blocks make each later step run even if an earlier one throws. The return
    /// stops the disposing path from reaching base.Dispose(false).
    /// </summary>
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if(disposing)
      {
        try
        {
          try
          {
            base.Dispose(true);
          }
          finally
          {
            try
            {
              m_ResponseErrorSignal.Dispose();
            }
            finally
            {
              m_LINBus.Dispose();
            }
          }

          return;
        }
        finally
        {
        }
      }
      base.Dispose(false);
    }

    /// <summary>
    /// Forwards the late-init callback to the node that created it in its constructor.
    /// </summary>
    class LateInitMediator : IBusinessObjectLateInitNET
    {
      private LinSlaveNodeBase m_ObjImpl;

      public virtual void DoLateInitialization(ILateInitInfos lateInitInfos)
      {
        m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
      }

      public LateInitMediator(LinSlaveNodeBase objImpl)
      {
        m_ObjImpl = objImpl;
      }
    }
  };

  internal class VLINSlaveNode : LinSlaveNodeBase, ILINSlaveNode
  {
    /// <summary>
    /// In the disposing branch, the return inside try still runs the finally block first, so
    /// base.Dispose(true) is called before the method exits. The other path calls
    /// base.Dispose(false).
    /// </summary>
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing) {
        try {
          return;
        }
        finally {
          base.Dispose(true);
        }
      }

      try {
      }
      finally {
        base.Dispose(false);
      }
    }
  }
}
