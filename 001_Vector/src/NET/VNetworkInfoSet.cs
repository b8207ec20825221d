/*
 * A typed network-info set that adds removal and a search by network name on top of the
 * container's list.
 */
using System.Collections.Generic;

namespace NET
{
  partial class VNetworkInfoSet : NetworkInfoContainer, Vector.COMdbLib.INetworkInfoSet
  {
    public  VNetworkInfoSet()
    {
    }

    [System.Runtime.CompilerServices.SpecialName()]
    public virtual Vector.COMdbLib.INetworkInfo get_Item(uint index)
    {
        return (Vector.COMdbLib.INetworkInfo)InternalGetObject((int)index);
    }

    [System.Runtime.CompilerServices.IndexerName("NetworkInfo")]
    public virtual Vector.COMdbLib.INetworkInfo this[uint index]
    {
      get
      {
        return (Vector.COMdbLib.INetworkInfo)InternalGetObject((int)index);
      }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool RemoveNetworkInfo(Vector.COMdbLib.INetworkInfo networkInfo)
    {
      // A null argument returns false before RemoveElement is reached.
      if (null == networkInfo)
      {
        return false;
      }

      return RemoveElement(networkInfo);
    }

    public virtual Vector.COMdbLib.INetworkInfo GetNetworkInfoByNetworkName(string networkName)
    {
      // A linear scan in list order that returns the first match. String == is ordinal and
      // case-sensitive, so "Net1" does not match "net1", and a null name matches only a null
      // NetworkName. The finally disposes the enumerator on the early return as well.
      System.Collections.Generic.IEnumerator<Vector.COMdbLib.INetworkInfo> enumerator = GetEnumerator();

      try
      {
        while (enumerator.MoveNext())
        {
          Vector.COMdbLib.INetworkInfo current = enumerator.Current;	
          if (current.NetworkName == networkName)
          {
	            return current;
          }
        }
      }
      finally
      {
        if (enumerator != null)
          enumerator.Dispose();
      }
      return null;
    }

    public virtual void Delete()
    {
    }
  }
}
