using System;

namespace NET
{
class XCPLoggingConfigurationBase:VCOMdbLibObjectImpl
{
	#region Member Variables

    private unsafe InternalStorage.FlexRay.XCPLoggingConfiguration* m_pXCPLoggingConfiguration;

    private Vector.COMdbLib.IXCPProtectedResourceSet m_XCPProtectedResourceSet;
    private Vector.COMdbLib.IXCPAssignedFrameSet m_XCPAssignedFrameSet;

	// strings
	private String m_ID;
	private String m_CmdConnectMeaSeq;
	private String m_CmdPostMeaSeq;
	private String m_CmdPreMeaSeq;
	private String m_CmdStartMeaSeq;
	private String m_CmdStopMeaSeq;
	private String m_CmdDisconnectMeaSeq;

	#endregion // Member Variables

	#region generated Code

	#region Properties
    /// <summary>
    /// Read Only: Returns the name of the connection.
    /// </summary>
    public virtual String ID {get; } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence connectMeaSeq.
    /// </summary>
    public virtual String CmdConnectSeq {get;} //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence postMeaSeq.
    /// </summary>
    public virtual String CmdPostMeaSeq {get;} //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence preMeaSeq.
    /// </summary>
    public virtual String CmdPreMeaSeq {get;} //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence startMeaSeq.
    /// </summary>
    public virtual String CmdStartMeaSeq {get;} //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence stopMeaSeq.
    /// </summary>
    public virtual String CmdStopMeaSeq {get;} //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence disconnectMeaSeq.
    /// </summary>
    public virtual String CmdDisconnectMeaSeq {get;} //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns an XCPProtectedResourceSet object.
    /// </summary>
    public virtual Vector.COMdbLib.IXCPProtectedResourceSet ProtectedResources {get; } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns a collection of all XCPAssignedFrame objects used with this connection.
    /// </summary>
    public virtual Vector.COMdbLib.IXCPAssignedFrameSet AssignedFrames { get; } //Auto Generated Method


  

    #endregion // Properties

    #region Methods
    //-------------------------------------
    /// <summary>
    /// Returns if returnValue is available or not.
    /// The PIDOffset returnValue may not be available, if it is not set for this configuration.
    /// </summary>
    public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetPIDOffset(ref UInt32 valueOut) // Standard Method
    {
        if ((m_pXCPLoggingConfiguration->IsAvailable & (1<<0)) == 0)
        {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
        }
        valueOut = (UInt32)(m_pXCPLoggingConfiguration->PIDOffset);
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    //-------------------------------------
    /// <summary>
    /// Returns if returnValue is available or not.
    /// The p_Timeout returnValue may not be available, if the XCP device does not require this parameter.
    /// </summary>
    public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetTimeout(ref UInt32 valueOut) // Standard Method
    {
        if ((m_pXCPLoggingConfiguration->IsAvailable & (1<<1)) == 0)
        {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
        }
        valueOut = (UInt32)(m_pXCPLoggingConfiguration->Timeout);
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }
    #endregion // Methods

    #region Constructors
    //-------------------------------------
    /// <summary>
    /// Stores the pool record of this object
    /// </summary>
    public unsafe void InitializeDataLink(InternalStorage.FlexRay.XCPLoggingConfiguration* dataStruct) //Standard Method
    {
        base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
        m_pXCPLoggingConfiguration = dataStruct;
    }

    //-------------------------------------
    /// <summary>
    /// Default Constructor
    /// </summary>
    public unsafe XCPLoggingConfigurationBase() //Standard Method
    {
        m_pXCPLoggingConfiguration = null;
    }

    #endregion // Constructors

	#endregion
}
}
