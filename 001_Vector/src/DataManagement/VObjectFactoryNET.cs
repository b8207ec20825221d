/*
 * Maps each pooled object to the factory that builds its .NET wrapper. The constructor fills a
 * 70-slot list of per-type factories. CreateObject then uses the pool object's factoryIndex to
 * pick one factory, and passes that factory the pool object, the database environment and the
 * lookup pointer. The slot numbers are fixed table positions covering CAN, signal, encoding and
 * attribute types, FlexRay timing and frames, LIN schedule slots, XCP extensions and FIBEX+ signal
 * types. The list is built once and only read afterwards. Disposing runs Cleanup, which does no
 * work.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Vector.COMdbLib;
using NET;
using InternalStorage;

namespace DataManagement
{
  unsafe internal class VObjectFactoryNET : IDisposable
  {
    /// <summary>
    /// Size of the factory table; SetupFactory puts a factory at every index from 0 to 69, so valid
    /// factoryIndex values run 0 through 69.
    /// </summary>
    private const int FactoryCount = 70;

    /// <summary>
    /// Indexed by PoolObject.factoryIndex; the position, not the insertion order, decides which
    /// factory handles an object type.
    /// </summary>
    private List<VSingleObjectFactoryNET> m_ObjectFactories;

    /// <summary>
    /// Requires poolObject to point to a readable PoolObject, since it is dereferenced without a
    /// check; the result is whatever the chosen single-type factory builds from the same three
    /// arguments.
    /// </summary>
    public ICOMdbLibObject CreateObject(PoolObject *poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET *boLookup)
    {
      // Example: a factoryIndex of 17 selects VCANFrameFactoryNET; an index below 0 or at 70 or
      // above makes the List indexer throw ArgumentOutOfRangeException.
      int indexIntoFactories = poolObject->factoryIndex;
      return m_ObjectFactories[indexIntoFactories].CreateObject(poolObject, databaseEnvironmentNET, boLookup);
    }
    
    /// <summary>
    /// Builds the whole table eagerly, so CreateObject can be called as soon as construction
    /// returns.
    /// </summary>
    public VObjectFactoryNET()
    {
      this.SetupFactory();
    }

    private void Cleanup()
    {
    }

    private void SetupFactory()
    {
      m_ObjectFactories = new List<VSingleObjectFactoryNET>();
      // Setting the capacity before filling lets the 70 Add calls below run without regrowing the
      // backing array.
      m_ObjectFactories.Capacity = FactoryCount;
      // Pre-filling with null is required: List<T> index assignment only works for indexes below
      // Count, so without these 70 placeholders every assignment below would throw
      // ArgumentOutOfRangeException.
      for (uint i = 0; i < FactoryCount; i++)
      {
        m_ObjectFactories.Add(null);
      }

      // Slots are assigned out of numeric order; what matters is that each index matches the
      // factoryIndex held by pool objects of that type. Moving a factory to another index would
      // make CreateObject build the wrong wrapper for existing pool data.
      m_ObjectFactories[0] = new VSignalFactoryNET();
      m_ObjectFactories[16] = new VCANBusFactoryNET();
      m_ObjectFactories[17] = new VCANFrameFactoryNET();
      m_ObjectFactories[1] = new VMappedSignalFactoryNET();
      m_ObjectFactories[2] = new VEnvVarFactoryNET();
      m_ObjectFactories[3] = new VDatabaseFactoryNET();
      m_ObjectFactories[18] = new VCANNodeFactoryNET();
      m_ObjectFactories[4] = new VEnvVarNodeFactoryNET();

      m_ObjectFactories[5] = new VNodeTxFrameOrPDUFactoryNET();
      m_ObjectFactories[6] = new VNodeRxSignalFactoryNET();
      m_ObjectFactories[7] = new VMappedGroupSignalFactoryNET();
      m_ObjectFactories[8] = new VMappedSignalGroupFactoryNET();
      m_ObjectFactories[9] = new VSignalGroupFactoryNET();
      m_ObjectFactories[10] = new VLinearEncodingFactoryNET();
      m_ObjectFactories[11] = new VTextualEncodingFactoryNET();
      m_ObjectFactories[12] = new VMultiplexorValueRangeFactoryNET();
      m_ObjectFactories[13] = new VAttributeDefinitionFactoryNET();
      m_ObjectFactories[14] = new VAttributeValueFactoryNET();

      //FlexRay
      m_ObjectFactories[30] = new VAbsolutelyScheduledTimingFactoryNET();
      m_ObjectFactories[29] = new VCyclicTimingFactoryNET();
      m_ObjectFactories[26] = new VEventControlledTimingFactoryNET();
      m_ObjectFactories[19] = new VFlexRayClusterFactoryNET();
      m_ObjectFactories[21] = new VFlexRayControllerFactoryNET();
      m_ObjectFactories[22] = new VFlexRayNodeFactoryNET();
      m_ObjectFactories[23] = new VFlexRayFrameFactoryNET();
      m_ObjectFactories[25] = new VFlexRayPDUFactoryNET();
      m_ObjectFactories[28] = new VFlexRayTimeRangeFactoryNET();
      m_ObjectFactories[20] = new VFlexRayWakeUpFactoryNET();
      m_ObjectFactories[24] = new VMappedFlexRayPDUFactoryNET();
      m_ObjectFactories[27] = new VRequestControlledTimingFactoryNET();
      m_ObjectFactories[31] = new VOriginalFlexRayFrameNameFactoryNET();

      m_ObjectFactories[33] = new VSignalTriggerFactoryNET();
      m_ObjectFactories[15] = new VGlobalValueTableFactoryNET();
      m_ObjectFactories[32] = new VConditionFactoryNET();

      m_ObjectFactories[34] = new VSystemTriggerFactoryNET();

      // XCP
      m_ObjectFactories[62] = new VXCPECUExtensionFactoryNET();
      m_ObjectFactories[65] = new VXCPLoggingConfigurationFactoryNET();
      m_ObjectFactories[59] = new VXCPAssignedFrameFactoryNET();
      m_ObjectFactories[66] = new VXCPProtectedResourceFactoryNET();
      m_ObjectFactories[63] = new VXCPFrameExtensionFactoryNET();
      m_ObjectFactories[64] = new VXCPFrameTypeExtensionFactoryNET();
      m_ObjectFactories[67] = new VXCPSubFrameExtensionFactoryNET();
      m_ObjectFactories[60] = new VXCPDAQConfigurationFactoryNET();
      m_ObjectFactories[61] = new VXCPDAQTimestampFactoryNET();

      // LIN
      m_ObjectFactories[44] = new VLINBusFactoryNET();
      m_ObjectFactories[46] = new VLINMasterNodeFactoryNET();
      m_ObjectFactories[48] = new VLINSlaveNodeFactoryNET();
      m_ObjectFactories[50] = new VLINUnconditionalFrameFactoryNET();
      m_ObjectFactories[47] = new VLINScheduleTableFactoryNET();
      m_ObjectFactories[49] = new VLINSporadicFrameFactoryNET();
      m_ObjectFactories[45] = new VLINEventTriggeredFrameFactoryNET();
      m_ObjectFactories[39] = new VConfigurableFrameFactoryNET();
      m_ObjectFactories[42] = new VEventTriggeredFrameSlotFactoryNET();
      m_ObjectFactories[52] = new VSporadicFrameSlotFactoryNET();
      m_ObjectFactories[37] = new VAssignNADSlotFactoryNET();
      m_ObjectFactories[54] = new VUnconditionalFrameSlotFactoryNET();
      m_ObjectFactories[41] = new VDiagnosticFrameSlotFactoryNET();
      m_ObjectFactories[35] = new VAssignFrameIdRangeSlotFactoryNET();
      m_ObjectFactories[43] = new VFreeFormatSlotFactoryNET();
      m_ObjectFactories[51] = new VSaveConfigurationSlotFactoryNET();
      m_ObjectFactories[38] = new VConditionalChangeNADSlotFactoryNET();
      m_ObjectFactories[40] = new VDataDumpSlotFactoryNET();
      m_ObjectFactories[36] = new VAssignFrameIdSlotFactoryNET();
      m_ObjectFactories[53] = new VUnassignFrameIdSlotFactoryNET();
      m_ObjectFactories[55] = new VNCFBitrateFactoryNET();
      m_ObjectFactories[56] = new VNCFSIDFactoryNET();
      m_ObjectFactories[57] = new VNCFNADFactoryNET();
      m_ObjectFactories[58] = new VLDFEncodingTypeFactoryNET();

      // FIBEX+
      m_ObjectFactories[68] = new VFIBEXSignalTypeFactoryNET();
      m_ObjectFactories[69] = new VFIBEXSignalTypeAttributeFactoryNET();
    }

    /// <summary>
    /// With disposing false nothing happens; with true it calls Cleanup. MarshalAs U1 marshals the
    /// flag as a one-byte boolean.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
    {
      if (disposing)
      {
        Cleanup();

        return;
      }
    }

    /// <summary>
    /// Runs the disposing path, then tells the garbage collector not to call a finalizer for this
    /// instance.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }


  }
}
