/*
 * Models a LIN sporadic frame whose size, senders and receivers all come from its associated
 * unconditional frames. InitializeDataLink stores the record and InitializeEnvironment registers a
 * forwarder. Late initialization then fills AssociatedFrames and derives the sender and receiver
 * node sets from them.
 */
using System.Collections.Generic;

using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  internal unsafe class LinSporadicFrameBase : ChecksumModelSetter
  {
    private InternalStorage.LIN.LINSporadicFrame* m_pLINSporadicFrame;
    /// <summary>
    /// A value of -1 marks the size as not yet computed.
    /// </summary>
    private int m_FrameSize;
    private ILINUnconditionalFrameSet m_AssociatedFrames;

    // The size of its largest associated frame.
    public override uint Size
    {
      get
      {
        // Computed once as the largest associated frame size and then cached, so it relies on late
        // initialization having already filled AssociatedFrames. Example: sizes 2, 8 and 4 give 8;
        // no associated frames give 0.
        if (m_FrameSize == -1)
        {
          m_FrameSize = 0;
          foreach (ILINUnconditionalFrame frame in AssociatedFrames)
            if (frame.Size > (uint)m_FrameSize)
              m_FrameSize = (int)frame.Size;
        }
        return (uint)m_FrameSize;
      }
    }

    public virtual ILINUnconditionalFrameSet AssociatedFrames => m_AssociatedFrames;

    public LinSporadicFrameBase()
    {
      m_pLINSporadicFrame = null;
      m_FrameSize = -1;
    }

    public void InitializeDataLink(InternalStorage.LIN.LINSporadicFrame* dataStruct)
    {
      base.InitializeDataLink((PoolObject*)dataStruct);

      m_pLINSporadicFrame = dataStruct;
    }

    public new void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
      base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
      AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
    }

    // All NET objects exist (the associated frames have their nodes): the associated frames; the frame is sent by the
    // senders of its associated frames and received by their receivers.
    public void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
    {
      VLINUnconditionalFrameSet associatedFrames = new VLINUnconditionalFrameSet();
      FillSet(associatedFrames, &m_pLINSporadicFrame->AssociatedFrames);
      m_AssociatedFrames = associatedFrames;
      // The dictionaries serve as node sets keyed by node, so a node shared by several associated
      // frames appears once.
      Dictionary<INode, bool> txNodes = new Dictionary<INode, bool>();
      Module1.CollectTxNodes(m_AssociatedFrames, txNodes);
      m_TxNodes = CreateNodeSet(txNodes);
      Dictionary<INode, bool> rxNodes = new Dictionary<INode, bool>();
      Module1.MarkRxNodes(m_AssociatedFrames, rxNodes);
      m_RxNodes = CreateNodeSet(rxNodes);
    }
  };
}
