/*
 * Turns a raw pointer to a pool record into a new wrapper object that callers see only as
 * ICOMdbLibObject. Every CreateObject runs the same three steps: construct the wrapper, bind it to
 * the record by casting the PoolObject pointer to the matching record type in
 * InternalStorage.FlexRay or InternalStorage.LIN, then hand it the business-object lookup and the
 * database environment. The cast is unchecked, so the caller must supply a record of the matching
 * kind. The factories hold no fields, so each call yields a distinct wrapper, even for the same
 * record.
 */
namespace DataManagement
{
	/// <summary>
	/// Marked unsafe because CreateObject takes raw pointers. The override supplies the per-type
	/// body for the CreateObject that VSingleObjectFactoryNET declares.
	/// </summary>
	unsafe class VXCPECUExtensionFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPECUExtension xcpEcuExtensionNET = new NET.VXCPECUExtension();
			// The PoolObject pointer is reinterpreted as an XCPECUExtension record with no type
			// check. A record of another kind would be read through the wrong layout by the
			// wrapper.
			xcpEcuExtensionNET.InitializeDataLink((InternalStorage.FlexRay.XCPECUExtension*)poolObject);
			// The argument order flips here: CreateObject receives the environment before the
			// lookup, but InitializeEnvironment takes the lookup first. Both are passed on
			// unchanged.
			xcpEcuExtensionNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			// The concrete wrapper is returned through the ICOMdbLibObject interface, so callers
			// need a cast to reach its type-specific members.
			return (xcpEcuExtensionNET);
		}
	};

	/// <summary>
	/// Same construct, bind, initialize sequence, paired with
	/// InternalStorage.FlexRay.XCPLoggingConfiguration records.
	/// </summary>
	unsafe class VXCPLoggingConfigurationFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPLoggingConfiguration xcpLoggingConfigurationNET = new NET.VXCPLoggingConfiguration();
			// The explicit cast selects which InitializeDataLink overload runs. The wrapper type
			// and the record type are paired only by this line, so both must change together.
			xcpLoggingConfigurationNET.InitializeDataLink((InternalStorage.FlexRay.XCPLoggingConfiguration*)poolObject);
			xcpLoggingConfigurationNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpLoggingConfigurationNET);
		}
	};

	/// <summary>
	/// Nothing is cached, so two calls with the same pool pointer return two separate
	/// VXCPAssignedFrame wrappers over one record.
	/// </summary>
	unsafe class VXCPAssignedFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPAssignedFrame xcpAssignedFrameNET = new NET.VXCPAssignedFrame();
			// The data link is bound first, so the wrapper already refers to its record when
			// InitializeEnvironment runs on the next line.
			xcpAssignedFrameNET.InitializeDataLink((InternalStorage.FlexRay.XCPAssignedFrame*)poolObject);
			xcpAssignedFrameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpAssignedFrameNET);
		}
	};

	/// <summary>
	/// Like its siblings, this factory stores no fields, so one instance can serve any number of
	/// calls for XCPProtectedResource records.
	/// </summary>
	unsafe class VXCPProtectedResourceFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPProtectedResource xcpProtectedResourceNET = new NET.VXCPProtectedResource();
			// The factory itself never dereferences poolObject or boLookup. It only casts the one
			// and forwards the other.
			xcpProtectedResourceNET.InitializeDataLink((InternalStorage.FlexRay.XCPProtectedResource*)poolObject);
			xcpProtectedResourceNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpProtectedResourceNET);
		}
	};

	/// <summary>
	/// Wraps XCPFrameExtension records from the FlexRay storage namespace in a fresh
	/// VXCPFrameExtension.
	/// </summary>
	unsafe class VXCPFrameExtensionFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPFrameExtension xcpFrameExtensionNET = new NET.VXCPFrameExtension();
			// A null poolObject is not rejected here. The cast keeps it null, and it reaches
			// InitializeDataLink as is.
			xcpFrameExtensionNET.InitializeDataLink((InternalStorage.FlexRay.XCPFrameExtension*)poolObject);
			xcpFrameExtensionNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpFrameExtensionNET);
		}
	};

	/// <summary>
	/// Wraps XCPFrameTypeExtension records. The pattern matches the XCPFrameExtension factory
	/// above, but the record types differ, so the two are not interchangeable.
	/// </summary>
	unsafe class VXCPFrameTypeExtensionFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPFrameTypeExtension xcpFrameTypeExtensionNET = new NET.VXCPFrameTypeExtension();
			xcpFrameTypeExtensionNET.InitializeDataLink((InternalStorage.FlexRay.XCPFrameTypeExtension*)poolObject);
			xcpFrameTypeExtensionNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpFrameTypeExtensionNET);
		}
	};

	/// <summary>
	/// Wraps XCPSubFrameExtension records with a new VXCPSubFrameExtension per call.
	/// </summary>
	unsafe class VXCPSubFrameExtensionFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPSubFrameExtension xcpSubFrameExtensionNET = new NET.VXCPSubFrameExtension();
			xcpSubFrameExtensionNET.InitializeDataLink((InternalStorage.FlexRay.XCPSubFrameExtension*)poolObject);
			xcpSubFrameExtensionNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpSubFrameExtensionNET);
		}
	};

	/// <summary>
	/// Wraps XCPDAQConfiguration records, again casting into InternalStorage.FlexRay.
	/// </summary>
	unsafe class VXCPDAQConfigurationFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPDAQConfiguration xcpDaqConfigurationNET = new NET.VXCPDAQConfiguration();
			xcpDaqConfigurationNET.InitializeDataLink((InternalStorage.FlexRay.XCPDAQConfiguration*)poolObject);
			xcpDaqConfigurationNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpDaqConfigurationNET);
		}
	};

	/// <summary>
	/// Wraps XCPDAQTimestamp records. This is the last of the XCP factories, and every one of them
	/// casts into InternalStorage.FlexRay.
	/// </summary>
	unsafe class VXCPDAQTimestampFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VXCPDAQTimestamp xcpDaqTimestampNET = new NET.VXCPDAQTimestamp();
			// The record must really be an XCPDAQTimestamp. Only the caller's choice of factory
			// guarantees this.
			xcpDaqTimestampNET.InitializeDataLink((InternalStorage.FlexRay.XCPDAQTimestamp*)poolObject);
			xcpDaqTimestampNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (xcpDaqTimestampNET);
		}
	};

	/// <summary>
	/// FIBEXSignalType records also live in InternalStorage.FlexRay. The wrapper and the record
	/// share the type name apart from the V prefix.
	/// </summary>
	unsafe class VFIBEXSignalTypeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFIBEXSignalType FIBEXSignalTypeNET = new NET.VFIBEXSignalType();
			FIBEXSignalTypeNET.InitializeDataLink((InternalStorage.FlexRay.FIBEXSignalType*)poolObject);
			FIBEXSignalTypeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (FIBEXSignalTypeNET);
		}
	};

	/// <summary>
	/// Wraps FIBEXSignalTypeAttribute records, the second FIBEX type handled in this file.
	/// </summary>
	unsafe class VFIBEXSignalTypeAttributeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFIBEXSignalTypeAttribute FIBEXSignalTypeAttributeNET = new NET.VFIBEXSignalTypeAttribute();
			FIBEXSignalTypeAttributeNET.InitializeDataLink((InternalStorage.FlexRay.FIBEXSignalTypeAttribute*)poolObject);
			FIBEXSignalTypeAttributeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (FIBEXSignalTypeAttributeNET);
		}
	};

	/// <summary>
	/// From here on, the factories cast into InternalStorage.LIN instead of
	/// InternalStorage.FlexRay. The steps are otherwise identical.
	/// </summary>
	unsafe class VAssignFrameIdRangeSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VAssignFrameIdRangeSlot assignFrameIdRangeSlotNET = new NET.VAssignFrameIdRangeSlot();
			// A FlexRay record handed to this factory would still compile and run, but it would be
			// bound through the LIN AssignFrameIdRangeSlot layout.
			assignFrameIdRangeSlotNET.InitializeDataLink((InternalStorage.LIN.AssignFrameIdRangeSlot*)poolObject);
			assignFrameIdRangeSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (assignFrameIdRangeSlotNET);
		}
	};

	/// <summary>
	/// Wraps AssignFrameIdSlot records. This is distinct from the range-slot factory above, since
	/// each record type needs its own cast.
	/// </summary>
	unsafe class VAssignFrameIdSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VAssignFrameIdSlot assignFrameIdSlotNET = new NET.VAssignFrameIdSlot();
			assignFrameIdSlotNET.InitializeDataLink((InternalStorage.LIN.AssignFrameIdSlot*)poolObject);
			assignFrameIdSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (assignFrameIdSlotNET);
		}
	};

	/// <summary>
	/// Wraps AssignNADSlot records in a new VAssignNADSlot.
	/// </summary>
	unsafe class VAssignNADSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VAssignNADSlot assignNadSlotNET = new NET.VAssignNADSlot();
			assignNadSlotNET.InitializeDataLink((InternalStorage.LIN.AssignNADSlot*)poolObject);
			assignNadSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (assignNadSlotNET);
		}
	};

	/// <summary>
	/// Wraps ConditionalChangeNADSlot records. The environment is attached only after the record
	/// link is in place.
	/// </summary>
	unsafe class VConditionalChangeNADSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VConditionalChangeNADSlot conditionalChangeNADSlotNET = new NET.VConditionalChangeNADSlot();
			conditionalChangeNADSlotNET.InitializeDataLink((InternalStorage.LIN.ConditionalChangeNADSlot*)poolObject);
			conditionalChangeNADSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (conditionalChangeNADSlotNET);
		}
	};

	/// <summary>
	/// Wraps ConfigurableFrame records from InternalStorage.LIN.
	/// </summary>
	unsafe class VConfigurableFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VConfigurableFrame configurableFrameNET = new NET.VConfigurableFrame();
			configurableFrameNET.InitializeDataLink((InternalStorage.LIN.ConfigurableFrame*)poolObject);
			configurableFrameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (configurableFrameNET);
		}
	};

	/// <summary>
	/// Wraps DataDumpSlot records. The local is named dataDumpNET, but it holds a VDataDumpSlot.
	/// </summary>
	unsafe class VDataDumpSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VDataDumpSlot dataDumpNET = new NET.VDataDumpSlot();
			dataDumpNET.InitializeDataLink((InternalStorage.LIN.DataDumpSlot*)poolObject);
			dataDumpNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (dataDumpNET);
		}
	};

	/// <summary>
	/// Wraps DiagnosticFrameSlot records in a new VDiagnosticFrameSlot.
	/// </summary>
	unsafe class VDiagnosticFrameSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VDiagnosticFrameSlot diagnosticFrameSlotNET = new NET.VDiagnosticFrameSlot();
			diagnosticFrameSlotNET.InitializeDataLink((InternalStorage.LIN.DiagnosticFrameSlot*)poolObject);
			diagnosticFrameSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (diagnosticFrameSlotNET);
		}
	};

	/// <summary>
	/// Wraps EventTriggeredFrameSlot records. This is a slot type, separate from the
	/// LINEventTriggeredFrame factory further down.
	/// </summary>
	unsafe class VEventTriggeredFrameSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VEventTriggeredFrameSlot eventTriggeredFrameSlotNET = new NET.VEventTriggeredFrameSlot();
			eventTriggeredFrameSlotNET.InitializeDataLink((InternalStorage.LIN.EventTriggeredFrameSlot*)poolObject);
			eventTriggeredFrameSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (eventTriggeredFrameSlotNET);
		}
	};

	/// <summary>
	/// Wraps FreeFormatSlot records, with the same unchecked pointer cast as its siblings.
	/// </summary>
	unsafe class VFreeFormatSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFreeFormatSlot freeFormatSlotNET = new NET.VFreeFormatSlot();
			freeFormatSlotNET.InitializeDataLink((InternalStorage.LIN.FreeFormatSlot*)poolObject);
			freeFormatSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (freeFormatSlotNET);
		}
	};

	/// <summary>
	/// Wraps LINBus records. The resulting wrapper is returned only as ICOMdbLibObject.
	/// </summary>
	unsafe class VLINBusFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLINBus lINBusNET = new NET.VLINBus();
			lINBusNET.InitializeDataLink((InternalStorage.LIN.LINBus*)poolObject);
			lINBusNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (lINBusNET);
		}
	};

	/// <summary>
	/// Wraps LINEventTriggeredFrame records. Compare with the EventTriggeredFrameSlot factory,
	/// which binds a different record type.
	/// </summary>
	unsafe class VLINEventTriggeredFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLINEventTriggeredFrame lINEventTriggeredFrameNET = new NET.VLINEventTriggeredFrame();
			lINEventTriggeredFrameNET.InitializeDataLink((InternalStorage.LIN.LINEventTriggeredFrame*)poolObject);
			lINEventTriggeredFrameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (lINEventTriggeredFrameNET);
		}
	};

	/// <summary>
	/// Wraps LINMasterNode records in a fresh VLINMasterNode on every call.
	/// </summary>
	unsafe class VLINMasterNodeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLINMasterNode lINMasterNodeNET = new NET.VLINMasterNode();
			lINMasterNodeNET.InitializeDataLink((InternalStorage.LIN.LINMasterNode*)poolObject);
			lINMasterNodeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (lINMasterNodeNET);
		}
	};

	/// <summary>
	/// Wraps LINScheduleTable records from InternalStorage.LIN.
	/// </summary>
	unsafe class VLINScheduleTableFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLINScheduleTable lINScheduleTableNET = new NET.VLINScheduleTable();
			lINScheduleTableNET.InitializeDataLink((InternalStorage.LIN.LINScheduleTable*)poolObject);
			lINScheduleTableNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (lINScheduleTableNET);
		}
	};

	/// <summary>
	/// Wraps LINSlaveNode records. Master and slave nodes have separate factories because their
	/// record types differ.
	/// </summary>
	unsafe class VLINSlaveNodeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLINSlaveNode lINSlaveNodeNET = new NET.VLINSlaveNode();
			lINSlaveNodeNET.InitializeDataLink((InternalStorage.LIN.LINSlaveNode*)poolObject);
			lINSlaveNodeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (lINSlaveNodeNET);
		}
	};

	/// <summary>
	/// Wraps LINSporadicFrame records. The frame type is separate from the SporadicFrameSlot
	/// factory below.
	/// </summary>
	unsafe class VLINSporadicFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLINSporadicFrame lINSporadicFrameNET = new NET.VLINSporadicFrame();
			lINSporadicFrameNET.InitializeDataLink((InternalStorage.LIN.LINSporadicFrame*)poolObject);
			lINSporadicFrameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (lINSporadicFrameNET);
		}
	};

	/// <summary>
	/// Wraps LINUnconditionalFrame records. The UnconditionalFrameSlot factory at the end binds a
	/// different record type.
	/// </summary>
	unsafe class VLINUnconditionalFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLINUnconditionalFrame lINUnconditionalFrameNET = new NET.VLINUnconditionalFrame();
			lINUnconditionalFrameNET.InitializeDataLink((InternalStorage.LIN.LINUnconditionalFrame*)poolObject);
			lINUnconditionalFrameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (lINUnconditionalFrameNET);
		}
	};

	/// <summary>
	/// Wraps SaveConfigurationSlot records in a new VSaveConfigurationSlot.
	/// </summary>
	unsafe class VSaveConfigurationSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VSaveConfigurationSlot saveConfigurationSlotNET = new NET.VSaveConfigurationSlot();
			saveConfigurationSlotNET.InitializeDataLink((InternalStorage.LIN.SaveConfigurationSlot*)poolObject);
			saveConfigurationSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (saveConfigurationSlotNET);
		}
	};

	/// <summary>
	/// Wraps SporadicFrameSlot records, again without checking that poolObject points to one.
	/// </summary>
	unsafe class VSporadicFrameSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VSporadicFrameSlot sporadicFrameSlotNET = new NET.VSporadicFrameSlot();
			sporadicFrameSlotNET.InitializeDataLink((InternalStorage.LIN.SporadicFrameSlot*)poolObject);
			sporadicFrameSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (sporadicFrameSlotNET);
		}
	};

	/// <summary>
	/// Wraps UnassignFrameIdSlot records, the counterpart factory to the AssignFrameIdSlot one
	/// above.
	/// </summary>
	unsafe class VUnassignFrameIdSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VUnassignFrameIdSlot unassignFrameIdSlotNET = new NET.VUnassignFrameIdSlot();
			unassignFrameIdSlotNET.InitializeDataLink((InternalStorage.LIN.UnassignFrameIdSlot*)poolObject);
			unassignFrameIdSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (unassignFrameIdSlotNET);
		}
	};

	/// <summary>
	/// Wraps UnconditionalFrameSlot records from InternalStorage.LIN.
	/// </summary>
	unsafe class VUnconditionalFrameSlotFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VUnconditionalFrameSlot unconditionalFrameSlotNET = new NET.VUnconditionalFrameSlot();
			unconditionalFrameSlotNET.InitializeDataLink((InternalStorage.LIN.UnconditionalFrameSlot*)poolObject);
			unconditionalFrameSlotNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (unconditionalFrameSlotNET);
		}
	};

	/// <summary>
	/// Wraps NCFBitrate records. The three NCF factories that follow use underscore-suffixed
	/// locals, which has no effect on behaviour.
	/// </summary>
	unsafe class VNCFBitrateFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VNCFBitrate ncfBitrate_NET = new NET.VNCFBitrate();
			ncfBitrate_NET.InitializeDataLink((InternalStorage.LIN.NCFBitrate*)poolObject);
			ncfBitrate_NET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (ncfBitrate_NET);
		}
	};

	/// <summary>
	/// Wraps NCFSID records in a fresh VNCFSID.
	/// </summary>
	unsafe class VNCFSIDFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VNCFSID ncfSID_NET = new NET.VNCFSID();
			ncfSID_NET.InitializeDataLink((InternalStorage.LIN.NCFSID*)poolObject);
			ncfSID_NET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (ncfSID_NET);
		}
	};

	/// <summary>
	/// Wraps NCFNAD records. This is the last of the NCF factories.
	/// </summary>
	unsafe class VNCFNADFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VNCFNAD ncfNAD_NET = new NET.VNCFNAD();
			ncfNAD_NET.InitializeDataLink((InternalStorage.LIN.NCFNAD*)poolObject);
			ncfNAD_NET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (ncfNAD_NET);
		}
	};

	/// <summary>
	/// Wraps LDFEncodingType records, and ends the LIN group. The extra spaces in this declaration
	/// do not affect it.
	/// </summary>
	unsafe class  VLDFEncodingTypeFactoryNET : VSingleObjectFactoryNET
	{
		public  override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLDFEncodingType ldfEncodingTypeNET = new NET.VLDFEncodingType();
			// The cast target must stay in step with the record type that
			// VLDFEncodingType.InitializeDataLink expects.
			ldfEncodingTypeNET.InitializeDataLink((InternalStorage.LIN.LDFEncodingType*)poolObject);
			ldfEncodingTypeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (ldfEncodingTypeNET);
		}
	};
}
