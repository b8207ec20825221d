/*
 * Typed collection of databases with lookup by file and path; its uint indexer is named Database.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vector.COMdbLib
{
  public interface IDatabaseSet : ICOMdbLibObjectSet, IEnumerable<IDatabase>
  {
    [System.Runtime.CompilerServices.IndexerName("Database")]
    IDatabase this[uint index] { get; }

    IDatabase GetDatabaseByFileAndPath(string databaseFile);
  }
}
