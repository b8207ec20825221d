/*
 * Read-only view of a network node: its names, comment and owning network, the frames or PDUs and
 * signals it sends and receives, its environment variables and its attributes.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface INode : ICOMdbLibObject
    {
        String Name { get; }
        String LongName { get; }
        String Comment { get; }
        IDBNetwork DBNetwork { get; }
        IFrameOrPDUSet TxFrameOrPDUs { get; }
        IFrameOrPDUSet RxFrameOrPDUs { get; }
        /// <summary>
        /// Alongside the plain Tx and Rx sets, NodeTxFrameOrPDUs and NodeRxSignals return link
        /// objects that carry their own Attributes.
        /// </summary>
        INodeTxFrameOrPDUSet NodeTxFrameOrPDUs { get; }
        ISignalSet TxSignals { get; }
        ISignalSet RxSignals { get; }
        INodeRxSignalSet NodeRxSignals { get; }
        IEnvVarSet EnvVars { get; }
        IEnvVarNodeSet EnvVarNodes { get; }
        IAttributeAccess Attributes { get; }
    }
}
