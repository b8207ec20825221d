/*
 * Typed collection of networks with lookup by name and a set sorted by name in either direction.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface IDBNetworkSet : ICOMdbLibObjectSet, IEnumerable<IDBNetwork>
  {
    [System.Runtime.CompilerServices.IndexerName("DBNetwork")]
    IDBNetwork this[uint index] { get; }

    IDBNetwork GetDBNetworkByName(string name);
    IDBNetworkSet GetDBNetworksSortedByName(bool ascending);
  }
}
