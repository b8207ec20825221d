/*
 * Common network view: names and comment, signals, frames or PDUs, nodes, signal groups, mapped
 * signals, attributes and the owning database.
 */
namespace Vector.COMdbLib
{
  public interface IDBNetwork : ICOMdbLibObject
  {
    string Name { get; }
    string LongName { get; }
    string Comment { get; }

    ISignalSet Signals { get; }
    IFrameOrPDUSet FrameOrPDUs { get; }
    INodeSet Nodes { get; }
    ISignalGroupSet SignalGroups { get; }

    IDatabase Database { get; }
    IAttributeAccess Attributes { get; }
    IMappedSignalSet MappedSignals { get; }
  }
}
