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
      get;
    }

    public virtual string Value
    {
      get;
    }

    public unsafe void InitializeDataLink(InternalStorage.FlexRay.FIBEXSignalTypeAttribute* dataStruct)
    {
      base.InitializeDataLink((InternalStorage.PoolObject*) dataStruct);
      m_pFIBEXSignalTypeAttribute = dataStruct;
    }

    public unsafe FibexSignalTypeAttributeBase()
    {
      m_pFIBEXSignalTypeAttribute = null;
    }
  }
}
