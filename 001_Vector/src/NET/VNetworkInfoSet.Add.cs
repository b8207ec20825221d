namespace NET
{
  partial class VNetworkInfoSet
  {
    // Network infos set up by the user (CreateEmptyNetworkInfoSet gives a read/write list).
    public virtual Vector.COMdbLib.INetworkInfo CreateAndAddNetworkInfo()
    {
      // Returned already added to the set, so the caller only fills it in.
      VNetworkInfo networkInfo = new VNetworkInfo();
      AddElement(networkInfo);
      return networkInfo;
    }

    public virtual void AddNetworkInfo(Vector.COMdbLib.INetworkInfo networkInfo)
    {
      AddElement(networkInfo);
    }
  }
}
