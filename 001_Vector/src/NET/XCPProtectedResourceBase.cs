using System;

namespace NET
{
/// <summary>
/// The strings are null until InitializeEnvironment, which needs the record pointer from
/// InitializeDataLink. No late initialization is registered.
/// </summary>
class XCPProtectedResourceBase:VCOMdbLibObjectImpl
{
	#region Member Variables

    private unsafe InternalStorage.FlexRay.XCPProtectedResource* m_pXCPProtectedResource;

	// strings
	private String m_ID;
	private String m_Mode;
	private String m_Resource;

	#endregion // Member Variables

	#region generated Code

	#region Properties
    /// <summary>
    /// Read Only: Returns a String containing the connection name.
    /// </summary>
    public virtual String ID { get { return m_ID; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns a String this XCPProtectedResource underlies.
    /// </summary>
    /// see XCPMode enum for possible value. Also see IXCPMode Read-Only properties for detailed information.
    public virtual String Mode { get { return m_Mode; } } //Auto Generated Method

    //-------------------------------------
    /// <summary>
    /// Read Only: Returns a String this XCPProtectedResource underlies.
    /// see XCPResource enum for possible values. Also see IXCPResource Read-Only properties for detailed information.
    /// </summary>
    public virtual String Resource { get { return m_Resource; } } //Auto Generated Method

    #endregion // Properties

    #region Constructors
    //-------------------------------------
    /// <summary>
    /// Stores the pool record of this object
    /// </summary>
    public unsafe void InitializeDataLink(InternalStorage.FlexRay.XCPProtectedResource* dataStruct) //Standard Method
    {
        base.InitializeDataLink((InternalStorage.PoolObject*)dataStruct);
        m_pXCPProtectedResource = dataStruct;
    }
    //-------------------------------------
    /// <summary>
    /// Takes the strings of the record
    /// </summary>
    public new unsafe void InitializeEnvironment(DataManagement.IBusinessObjectLookupNET* boLookup, DataManagement.IDatabaseEnvironmentNET databaseEnvironmentNET)
    {
        // The record pointer must already be set by InitializeDataLink before these reads.
        base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
        m_ID = GetStringFromCString(m_pXCPProtectedResource->ID);
        m_Mode = GetStringFromCString(m_pXCPProtectedResource->Mode);
        m_Resource = GetStringFromCString(m_pXCPProtectedResource->Resource);
    }

    //-------------------------------------
    /// <summary>
    /// Default Constructor
    /// </summary>
    public unsafe XCPProtectedResourceBase() //Standard Method
    {
        m_pXCPProtectedResource = null;
    }

    #endregion // Constructors

	#endregion
}
}
