/*
 * Holds the name and value of a native FlexRay FIBEX signal type attribute as managed strings.
 * Both strings are converted once in InitializeEnvironment and then served from fields, so no
 * late-init step is registered.
 */
namespace NET
{
  using System.Runtime.CompilerServices;
  using Vector.COMdbLib;

  internal class FibexSignalTypeAttributeBase : VCOMdbLibObjectImpl
  {
    private unsafe InternalStorage.FlexRay.FIBEXSignalTypeAttribute* m_pFIBEXSignalTypeAttribute;
    private string m_Value;
    private string m_Name;

    public virtual string Name
    {
      get { return m_Name; }
    }

    public virtual string Value
    {
      get { return m_Value; }
    }

    public unsafe void InitializeDataLink(InternalStorage.FlexRay.FIBEXSignalTypeAttribute* dataStruct)
    {
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pFIBEXSignalTypeAttribute = dataStruct;
    }

    public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
      base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
      // Dereferences the record pointer, so InitializeDataLink must have run first to replace the
      // null set in the constructor.
      m_Name = GetStringFromCString(m_pFIBEXSignalTypeAttribute->Name);
      m_Value = GetStringFromCString(m_pFIBEXSignalTypeAttribute->Value);
    }

    public unsafe FibexSignalTypeAttributeBase()
    {
      m_pFIBEXSignalTypeAttribute = null;
    }
  }
}
