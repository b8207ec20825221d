/*
 * Reports the protocol-specific properties of one LIN slave node by reading flag bits and fields
 * from the same record LinSlaveNodeBase uses, plus the bitrate, SID and NAD sets that node built.
 * Initialize hands over the record pointer, the environment that produces result objects and the
 * three sets, and every getter relies on it having run. Optional results follow the used/mandatory
 * flag pattern, but two properties have no Default case.
 */
using System;
using System.Runtime.InteropServices;

using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  /// <summary>Mandatory and optional protocol version specific properties of a LIN slave node object</summary>
  internal unsafe class NcfSpecialNodeValuesBase : INCFSpecialNodeValues
  {
    private InternalStorage.LIN.LINSlaveNode* m_pLINSlaveNode;
    private INCFBitrateSet m_NCFBitrateSet;
    private INCFSIDSet m_NCFSIDSet;
    private INCFNADSet m_NCFNADSet;
    private IDatabaseEnvironmentNET m_DatabaseEnvironmentNET;

    /// <summary>Set of configuration bitrates</summary>
    public virtual INCFBitrateSet Bitrates {
      get
      {
        return m_NCFBitrateSet;
      }
    }

    /// <summary>Set of Supplier ID Extensions</summary>
    public virtual INCFSIDSet SIDs {
      get
      {
        return m_NCFSIDSet;
      }
    }

    /// <summary>Set of Node Address Definitions</summary>
    public virtual INCFNADSet NADs {
      get
      {
        return m_NCFNADSet;
      }
    }


    /// <summary>
    /// Only usedOptionals bit 512 is tested, so there is no Default result, and valueOut is
    /// untouched when the result is NotAvailable. Any nonzero sendsWakeup reads as true.
    /// </summary>
    public virtual IOptionalPropertyResult GetSendsWakeup(ref bool valueOut)
    {
      var pLSN = m_pLINSlaveNode;

      if ((pLSN->usedOptionals & 512) == 0)
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

      valueOut = (pLSN->sendsWakeup != 0) ;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    /// <summary>
    /// Uses usedOptionals bit 1024 and, as with GetSendsWakeup, returns only Available or
    /// NotAvailable.
    /// </summary>
    public virtual IOptionalPropertyResult GetDiagnosticClass(ref uint valueOut)
    {
      var pLSN = m_pLINSlaveNode;

      if ((pLSN->usedOptionals & 1024) == 0)
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

      valueOut = pLSN->diagClass;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    /// <summary>
    /// Tests usedOptionals bit 2048 but mandatoryOptionals bit 512. Example: used = 0 and mandatory
    /// = 512 return maxMessageLength as Default.
    /// </summary>
    public virtual IOptionalPropertyResult GetMaxMessageLength(ref uint valueOut)
    {
      var pLSN = m_pLINSlaveNode;
      if ((pLSN->usedOptionals & 2048) == 0)
      {
        if ((pLSN->mandatoryOptionals & 512) == 0)
          return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

        valueOut = pLSN->maxMessageLength;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
      }

      valueOut = pLSN->maxMessageLength;
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    // The slave node's record and sets (LinSlaveNodeBase's late initialisation).
    public void Initialize(InternalStorage.LIN.LINSlaveNode* pLINSlaveNode, IDatabaseEnvironmentNET databaseEnvironmentNET, INCFBitrateSet bitrates, INCFSIDSet sids, INCFNADSet nads)
    {
      m_pLINSlaveNode = pLINSlaveNode;
      m_DatabaseEnvironmentNET = databaseEnvironmentNET;
      m_NCFBitrateSet = bitrates;
      m_NCFSIDSet = sids;
      m_NCFNADSet = nads;
    }

    /// <summary>
    /// valueOut is set to the SID set even when the result is NotAvailable. An empty set gives
    /// NotAvailable. A non-empty set gives Default when mandatoryOptionals bit 1024 is set, and
    /// Available otherwise.
    /// </summary>
    public virtual IOptionalPropertyResult GetSIDs(ref INCFSIDSet valueOut)
    {
      valueOut = SIDs;
      if (SIDs.Count == 0) return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();

      if ((m_pLINSlaveNode->mandatoryOptionals & 1024) == 0)
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();

      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Default();
    }
  };

  //**************************************************************************
  /// <summary>
  /// Mandatory and optional protocol version specific properties of a LIN slave node object.
  /// </summary>
  //**************************************************************************
  internal class VNCFSpecialNodeValues : NcfSpecialNodeValuesBase, System.IDisposable
  {
    /// <summary>
    /// Nothing to release at this level. Dispose(true) here does nothing beyond what Dispose() adds
    /// by suppressing finalization.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
