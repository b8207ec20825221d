using DataManagement;

using InternalStorage;

using Vector.COMdbLib;

namespace NET
{
  internal unsafe class LinSporadicFrameBase : ChecksumModelSetter
  {
    private InternalStorage.LIN.LINSporadicFrame* m_pLINSporadicFrame;
    private int m_FrameSize;
    private ILINUnconditionalFrameSet m_AssociatedFrames;

    public override uint Size { get; }

    public virtual ILINUnconditionalFrameSet AssociatedFrames { get; }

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
  };
}
