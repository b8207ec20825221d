using Vector.COMdbLib;
using InternalStorage;

namespace DataManagement
{
  // Base of the per-type factories in VObjectFactoryNET's table: creates the NET object of one pool object type.
  unsafe internal abstract class VSingleObjectFactoryNET
  {
    public abstract ICOMdbLibObject CreateObject(PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup);
  }
}
