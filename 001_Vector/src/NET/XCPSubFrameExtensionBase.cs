using System;


namespace NET
{
/// <summary>
/// The record pointer is null until InitializeDataLink, and every getter dereferences it. Only
/// record fields are read, so nothing is registered for late initialization.
/// </summary>
class XCPSubFrameExtensionBase:VCOMdbLibObjectImpl
{
	#region Member Variables

    private unsafe InternalStorage.FlexRay.XCPSubFrameExtension* m_pXCPSubFrameExtension;

	#endregion // Member Variables

	#region generated Code
    #region Auto generated Code 

    #region Methods
    //-------------------------------------
    /// <summary>
    /// Returns if returnValue is available or not.
    /// The returnValue may be not available, if the parameter is not set for the frame.
    /// </summary>
    public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetDAQNumber(ref UInt32 valueOut) //Standard Method
    {
        // Bits 0, 1 and 2 of isAvailable mark the DAQ number, ODT number and PID. A clear bit
        // leaves valueOut untouched and returns not available.
        if ((m_pXCPSubFrameExtension->isAvailable & (1<<0)) == 0)
        {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
        }
        valueOut = m_pXCPSubFrameExtension->daqNumber;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    //-------------------------------------
    /// <summary>
    /// Returns if returnValue is available or not.
    /// The returnValue may be not available, if the parameter is not set for the frame.
    /// </summary>
    public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetODTNumber(ref UInt32 valueOut) //Standard Method
    {
        // Bit 1 marks the ODT number.
        if ((m_pXCPSubFrameExtension->isAvailable & (1<<1)) == 0)
        {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
        }
        valueOut = m_pXCPSubFrameExtension->odtNumber;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    //-------------------------------------
    /// <summary>
    /// Returns if returnValue is available or not.
    /// The returnValue may be not available, if the parameter is not set for the frame.
    /// </summary>
    public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetPID(ref UInt32 valueOut) //Standard Method
    {
        // Bit 2 marks the PID.
        if ((m_pXCPSubFrameExtension->isAvailable & (1<<2)) == 0)
        {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
        }
        valueOut = m_pXCPSubFrameExtension->pID;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }
    #endregion // Methods

    #region Constructors
    //-------------------------------------
    /// <summary>
    /// Stores the pool record of this object
    /// </summary>
    public unsafe void InitializeDataLink(InternalStorage.FlexRay.XCPSubFrameExtension* dataStruct) //Standard Method
    {
        base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
        m_pXCPSubFrameExtension = dataStruct;
    }

    //-------------------------------------
    /// <summary>
    /// Default Constructor
    /// </summary>
    public unsafe XCPSubFrameExtensionBase() //Standard Method
    {
        m_pXCPSubFrameExtension = null;
    }

    #endregion // Constructors

    #endregion Auto generated Code 

	#endregion
}

}
