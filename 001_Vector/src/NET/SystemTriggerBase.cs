/*
 * Reads two optional system-state values from a native FlexRay system trigger record. Both getters
 * share one flag word, each testing its own bit before reading its value and casting it to the
 * enum. The pointer comes only from InitializeDataLink; no late-init step is registered.
 */
namespace NET
{
  using System;
  using System.Runtime.CompilerServices;
  using Vector.COMdbLib;

  internal class SystemTriggerBase : VCOMdbLibObjectImpl
  {
    private unsafe InternalStorage.FlexRay.SystemTrigger* m_pSystemTrigger;

    public virtual unsafe IOptionalPropertyResult GetSystemState_StartStopSend(ref TriggerSystemState_StartStopSend valueOut)
    {
      InternalStorage.FlexRay.SystemTrigger* local = m_pSystemTrigger;
      // Bit 0 of the int at offset 20 gates the value at offset 12. A flag word of 2 makes this
      // getter return NotAvailable while GetSystemState_Active reports Available.
      if ((*((int*) ((nint) local + 20)) & 1) == 0)
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
      valueOut = (TriggerSystemState_StartStopSend) (*((int*) ((nint) local + 12)));
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public virtual unsafe IOptionalPropertyResult GetSystemState_Active(ref TriggerSystemState_Active valueOut)
    {
      InternalStorage.FlexRay.SystemTrigger* local = m_pSystemTrigger;
      // Bit 1 (mask 2) of the same word gates the value at offset 16; valueOut stays untouched
      // when the bit is clear.
      if ((*((int*) ((nint) local + 20)) & 2) == 0)
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
      valueOut = (TriggerSystemState_Active) (*((int*) ((nint) local + 16)));
      return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    public unsafe void InitializeDataLink(InternalStorage.FlexRay.SystemTrigger* dataStruct)
    {
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pSystemTrigger = dataStruct;
    }

    public unsafe SystemTriggerBase()
    {
      m_pSystemTrigger = null;
    }
  }
}
