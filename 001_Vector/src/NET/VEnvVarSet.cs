/*
 * A typed environment-variable set that casts the container's position and name lookups to IEnvVar
 * and builds a new set for name queries that can return several results.
 */
namespace NET
{
  partial class VEnvVarSet : EnvVarContainer, Vector.COMdbLib.IEnvVarSet
  {

    public VEnvVarSet()
    {
    }

    [System.Runtime.CompilerServices.SpecialName()]
    public virtual Vector.COMdbLib.IEnvVar get_Item(uint index)
    {
        // The uint index is cast to int unchecked, so values above int.MaxValue arrive negative.
        return (Vector.COMdbLib.IEnvVar)InternalGetObject((int)index);
    }

    [System.Runtime.CompilerServices.IndexerName("EnvVar")]
    public virtual Vector.COMdbLib.IEnvVar this[uint index]
    {
      get
      {
        return (Vector.COMdbLib.IEnvVar)InternalGetObject((int)index);
      }
    }

    public virtual Vector.COMdbLib.IEnvVar GetEnvVarByName(string name)
    {
      return (Vector.COMdbLib.IEnvVar)InternalGetObjectByStringIndex1(name);
    }
     
    public virtual Vector.COMdbLib.IEnvVarSet GetEnvVarsByName(string name)
    {
      // A fresh, empty set is passed by reference to receive the matches, and the returned set is
      // cast back to IEnvVarSet.
      Vector.COMdbLib.IEnvVarSet result = new VEnvVarSet();
      return (Vector.COMdbLib.IEnvVarSet) InternalGetObjectsByStringIndex1(name, ref result);
    }
  }
}
