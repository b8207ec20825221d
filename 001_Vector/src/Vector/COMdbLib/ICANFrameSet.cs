/*
 * Typed collection of CAN frames. It finds one frame by name, ID, unique key, or J1939 ID with
 * flags, or all frames sharing a name, and returns sets sorted by name or ID in either direction.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface ICANFrameSet : ICOMdbLibObjectSet, IEnumerable<ICANFrame>
  {
    [System.Runtime.CompilerServices.IndexerName("CANFrame")]
    ICANFrame this[uint index] { get; }

    ICANFrame GetCANFrameByName(string name);
    ICANFrameSet GetCANFramesByName(string name);
    ICANFrame GetCANFrameByID(uint ID);
    ICANFrame GetJ1939Message(uint ID, uint j1939Flags);
    ICANFrameSet GetCANFramesSortedByName(bool ascending);
    ICANFrameSet GetCANFramesSortedByID(bool ascending);
    ICANFrame GetCANFrameByUniqueKey(uint uniqueKey);
  }
}
