using System;

namespace NET
{
/// <summary>
/// Setup order: InitializeDataLink stores the record, InitializeEnvironment reads the strings
/// through it, and late initialization builds the sets. Each property returns null until its step
/// has run.
/// </summary>
class XCPLoggingConfigurationBase:VCOMdbLibObjectImpl
{
	#region Member Variables

    private unsafe InternalStorage.FlexRay.XCPLoggingConfiguration* m_pXCPLoggingConfiguration;

    private Vector.COMdbLib.IXCPProtectedResourceSet m_XCPProtectedResourceSet;
    /// <summary>
    /// Null until late initialization, and assigned only once filled.
    /// </summary>
    private Vector.COMdbLib.IXCPAssignedFrameSet m_XCPAssignedFrameSet;

	// strings
	private String m_ID;
	/// <summary>
	/// Each string is taken once in InitializeEnvironment and is null before that.
	/// </summary>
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
    public virtual String ID { get { return m_ID; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence connectMeaSeq.
    /// </summary>
    public virtual String CmdConnectSeq { get { return m_CmdConnectMeaSeq; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence postMeaSeq.
    /// </summary>
    public virtual String CmdPostMeaSeq { get { return m_CmdPostMeaSeq; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence preMeaSeq.
    /// </summary>
    public virtual String CmdPreMeaSeq { get { return m_CmdPreMeaSeq; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence startMeaSeq.
    /// </summary>
    public virtual String CmdStartMeaSeq { get { return m_CmdStartMeaSeq; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence stopMeaSeq.
    /// </summary>
    public virtual String CmdStopMeaSeq { get { return m_CmdStopMeaSeq; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns the XCPCommandSequence disconnectMeaSeq.
    /// </summary>
    public virtual String CmdDisconnectMeaSeq { get { return m_CmdDisconnectMeaSeq; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns an XCPProtectedResourceSet object.
    /// </summary>
    public virtual Vector.COMdbLib.IXCPProtectedResourceSet ProtectedResources { get { return m_XCPProtectedResourceSet; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns a collection of all XCPAssignedFrame objects used with this connection.
    /// </summary>
    public virtual Vector.COMdbLib.IXCPAssignedFrameSet AssignedFrames { get { return m_XCPAssignedFrameSet; } } //Auto Generated Method


  

    #endregion // Properties

    #region Methods
    //-------------------------------------
    /// <summary>
    /// Returns if returnValue is available or not.
    /// The PIDOffset returnValue may not be available, if it is not set for this configuration.
    /// </summary>
    public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetPIDOffset(ref UInt32 valueOut) // Standard Method
    {
        // Bit 0 of IsAvailable marks PIDOffset as set. When it is clear, valueOut keeps the
        // caller's value and not available is returned.
        if ((m_pXCPLoggingConfiguration->IsAvailable & (1<<0)) == 0)
        {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
        }
        valueOut = m_pXCPLoggingConfiguration->PIDOffset;
        return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_Available();
    }

    //-------------------------------------
    /// <summary>
    /// Returns if returnValue is available or not.
    /// The p_Timeout returnValue may not be available, if the XCP device does not require this parameter.
    /// </summary>
    public virtual unsafe Vector.COMdbLib.IOptionalPropertyResult GetTimeout(ref UInt32 valueOut) // Standard Method
    {
        // Bit 1 marks Timeout. As above, valueOut is untouched when the bit is clear.
        if ((m_pXCPLoggingConfiguration->IsAvailable & (1<<1)) == 0)
        {
            return m_DatabaseEnvironmentNET.GetOptionalPropertyResult_NotAvailable();
        }
        valueOut = m_pXCPLoggingConfiguration->Timeout;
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
        // The base gets the record first. This pointer must be set before InitializeEnvironment
        // reads the strings through it.
        base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
        m_pXCPLoggingConfiguration = dataStruct;
    }
    //-------------------------------------
    /// <summary>
    /// Takes the strings of the record and registers the late initialisation (the sets)
    /// </summary>
    public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
        // InitializeDataLink must already have run, otherwise the string reads below dereference a
        // null record pointer.
        base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
        m_ID = GetStringFromCString(m_pXCPLoggingConfiguration->ID);
        m_CmdConnectMeaSeq = GetStringFromCString(m_pXCPLoggingConfiguration->CmdConnectMeaSeq);
        m_CmdPostMeaSeq = GetStringFromCString(m_pXCPLoggingConfiguration->CmdPostMeaSeq);
        m_CmdPreMeaSeq = GetStringFromCString(m_pXCPLoggingConfiguration->CmdPreMeaSeq);
        m_CmdStartMeaSeq = GetStringFromCString(m_pXCPLoggingConfiguration->CmdStartMeaSeq);
        m_CmdStopMeaSeq = GetStringFromCString(m_pXCPLoggingConfiguration->CmdStopMeaSeq);
        m_CmdDisconnectMeaSeq = GetStringFromCString(m_pXCPLoggingConfiguration->CmdDisconnectMeaSeq);
        // The sets are deferred because their elements are other pool objects, which exist only at
        // late initialization.
        AddLateInitObject(new LateInitForwarder(InternalDoLateInitialization));
    }
    //-------------------------------------
    /// <summary>
    /// All NET objects exist: the protected resources and the assigned frames
    /// </summary>
    public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
    {
        VXCPProtectedResourceSet protectedResourceSet = new VXCPProtectedResourceSet();
        protectedResourceSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pXCPLoggingConfiguration->ProtectedResources);
        // Stored only after it is filled, so the property never returns a partly filled set.
        m_XCPProtectedResourceSet = protectedResourceSet;
        VXCPAssignedFrameSet assignedFrameSet = new VXCPAssignedFrameSet();
        assignedFrameSet.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pXCPLoggingConfiguration->AssignedFrames);
        // Same as the protected resources: AssignedFrames stays null until this assignment.
        m_XCPAssignedFrameSet = assignedFrameSet;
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
