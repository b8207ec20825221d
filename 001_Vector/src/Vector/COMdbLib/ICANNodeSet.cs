/*
 * Typed collection of CAN nodes, with lookup of one node or all nodes by name and a set sorted by
 * name.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface ICANNodeSet : ICOMdbLibObjectSet, IEnumerable<ICANNode>
  {
    [System.Runtime.CompilerServices.IndexerName("CANNode")]
    ICANNode this[uint index] { get; }

    ICANNode GetCANNodeByName(string name);
    ICANNodeSet GetCANNodesByName(string name);
    ICANNodeSet GetCANNodesSortedByName(bool ascending);
  }
}
