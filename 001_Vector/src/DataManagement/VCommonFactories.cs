/*
 * Turns pool objects into their NET wrapper objects, with one factory class per record type, each
 * deriving from VSingleObjectFactoryNET and overriding CreateObject. Every CreateObject runs the
 * same three steps. It constructs the wrapper, binds it to the record by passing the PoolObject
 * pointer, reinterpreted as that record type, to InitializeDataLink, then hands the
 * business-object lookup and database environment to InitializeEnvironment. The wrapper is
 * returned as ICOMdbLibObject. The pointer cast is not checked, so each factory must receive only
 * pool objects of its own record type, and the caller is the one that picks the factory by type.
 */
using System;

namespace DataManagement
{
	/// <summary>
	/// Factory for Signal records; it sets the pattern that every class below repeats with another
	/// wrapper and another record type.
	/// </summary>
	unsafe class VSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			// A fresh wrapper is made on every call, so two calls for the same pool object give
			// two distinct wrapper instances.
			NET.VSignal signalNET = new NET.VSignal();
			// The data link is set before the environment, the same order as in every factory of
			// this file.
			signalNET.InitializeDataLink((Signal*)poolObject);
			// The lookup pointer and the database environment are passed on exactly as
			// CreateObject received them.
			signalNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			// Returned through the common interface, so the caller sees only ICOMdbLibObject and
			// must cast to reach VSignal members.
			return (signalNET);
		}
	};

	/// <summary>
	/// Factory for MappedSignal records, wrapped as NET.VMappedSignal; the pool pointer is read as
	/// a MappedSignal without any check.
	/// </summary>
	unsafe class VMappedSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VMappedSignal mappedSignalNET = new NET.VMappedSignal();
			mappedSignalNET.InitializeDataLink((MappedSignal*)poolObject);
			mappedSignalNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (mappedSignalNET);
		}
	};

	/// <summary>
	/// Factory for env var records; the cast names InternalStorage.Common.EnvVar with its
	/// namespace, as do the other InternalStorage casts further down.
	/// </summary>
	unsafe class VEnvVarFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VEnvVar envVarNET = new NET.VEnvVar();
			envVarNET.InitializeDataLink((InternalStorage.Common.EnvVar*)poolObject);
			envVarNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (envVarNET);
		}
	};

	/// <summary>
	/// Factory for the Database record, wrapped as NET.VDatabase.
	/// </summary>
	unsafe class VDatabaseFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VDatabase databaseNET = new NET.VDatabase();
			databaseNET.InitializeDataLink((Database*)poolObject);
			databaseNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (databaseNET);
		}
	};

	/// <summary>
	/// Factory for EnvVarNode records, each of which links one env var to one node, wrapped as
	/// NET.VEnvVarNode.
	/// </summary>
	unsafe class VEnvVarNodeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VEnvVarNode envVarNodeNET = new NET.VEnvVarNode();
			envVarNodeNET.InitializeDataLink((InternalStorage.Common.EnvVarNode*)poolObject);
			envVarNodeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (envVarNodeNET);
		}
	};

	/// <summary>
	/// Factory for NodeTxFrameOrPDU records, wrapped as NET.VNodeTxFrameOrPDU.
	/// </summary>
	unsafe class VNodeTxFrameOrPDUFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VNodeTxFrameOrPDU nodeTxFrameOrPDUNET = new NET.VNodeTxFrameOrPDU();
			nodeTxFrameOrPDUNET.InitializeDataLink((InternalStorage.Common.NodeTxFrameOrPDU*)poolObject);
			nodeTxFrameOrPDUNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (nodeTxFrameOrPDUNET);
		}
	};

	/// <summary>
	/// Factory for NodeRxSignal records, wrapped as NET.VNodeRxSignal.
	/// </summary>
	unsafe class VNodeRxSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VNodeRxSignal nodeRxSignalNET = new NET.VNodeRxSignal();
			nodeRxSignalNET.InitializeDataLink((InternalStorage.Common.NodeRxSignal*)poolObject);
			nodeRxSignalNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (nodeRxSignalNET);
		}
	};

	/// <summary>
	/// Factory for MappedGroupSignal records, which tie one Signal to one SignalGroup, wrapped as
	/// NET.VMappedGroupSignal.
	/// </summary>
	unsafe class VMappedGroupSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VMappedGroupSignal mappedGroupSignalNET = new NET.VMappedGroupSignal();
			mappedGroupSignalNET.InitializeDataLink((MappedGroupSignal*)poolObject);
			mappedGroupSignalNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (mappedGroupSignalNET);
		}
	};

	/// <summary>
	/// Factory for MappedSignalGroup records, wrapped as NET.VMappedSignalGroup.
	/// </summary>
	unsafe class VMappedSignalGroupFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VMappedSignalGroup mappedSignalGroupNET = new NET.VMappedSignalGroup();
			mappedSignalGroupNET.InitializeDataLink((MappedSignalGroup*)poolObject);
			mappedSignalGroupNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (mappedSignalGroupNET);
		}
	};

	/// <summary>
	/// Factory for SignalGroup records, wrapped as NET.VSignalGroup.
	/// </summary>
	unsafe class VSignalGroupFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VSignalGroup signalGroupNET = new NET.VSignalGroup();
			signalGroupNET.InitializeDataLink((SignalGroup*)poolObject);
			signalGroupNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (signalGroupNET);
		}
	};

	/// <summary>
	/// Factory for LinearEncoding records, wrapped as NET.VLinearEncoding; the record type comes
	/// from InternalStorage.Common.
	/// </summary>
	unsafe class VLinearEncodingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VLinearEncoding linearEncodingNET = new NET.VLinearEncoding();
			linearEncodingNET.InitializeDataLink((InternalStorage.Common.LinearEncoding*)poolObject);
			linearEncodingNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (linearEncodingNET);
		}
	};

	/// <summary>
	/// Factory for TextualEncoding records (the text of a range of raw values), wrapped as
	/// NET.VTextualEncoding.
	/// </summary>
	unsafe class VTextualEncodingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VTextualEncoding textualEncodingNET = new NET.VTextualEncoding();
			textualEncodingNET.InitializeDataLink((InternalStorage.Common.TextualEncoding*)poolObject);
			textualEncodingNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (textualEncodingNET);
		}
	};

	/// <summary>
	/// Factory for MultiplexorValueRange records, wrapped as NET.VMultiplexorValueRange.
	/// </summary>
	unsafe class VMultiplexorValueRangeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VMultiplexorValueRange multiplexorValueRangeNET = new NET.VMultiplexorValueRange();
			multiplexorValueRangeNET.InitializeDataLink((MultiplexorValueRange*)poolObject);
			multiplexorValueRangeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (multiplexorValueRangeNET);
		}
	};

	/// <summary>
	/// Factory for AttributeDefinition records, wrapped as NET.VAttributeDefinition.
	/// </summary>
	unsafe class VAttributeDefinitionFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VAttributeDefinition attributeDefinitionNET = new NET.VAttributeDefinition();
			attributeDefinitionNET.InitializeDataLink((InternalStorage.Common.AttributeDefinition*)poolObject);
			attributeDefinitionNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (attributeDefinitionNET);
		}
	};

	/// <summary>
	/// Factory for AttributeValue records, wrapped as NET.VAttributeValue.
	/// </summary>
	unsafe class VAttributeValueFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VAttributeValue attributeValueNET = new NET.VAttributeValue();
			attributeValueNET.InitializeDataLink((InternalStorage.Common.AttributeValue*)poolObject);
			attributeValueNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (attributeValueNET);
		}
	};

	/// <summary>
	/// Factory for GlobalValueTable records, wrapped as NET.VGlobalValueTable.
	/// </summary>
	unsafe class VGlobalValueTableFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VGlobalValueTable globalValueTableNET = new NET.VGlobalValueTable();
			globalValueTableNET.InitializeDataLink((InternalStorage.Common.GlobalValueTable*)poolObject);
			globalValueTableNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (globalValueTableNET);
		}
	};

	/// <summary>
	/// Factory for CANBus records; like the CANFrame and CANNode factories after it, its cast
	/// spells out InternalStorage.CAN, since the file imports only System.
	/// </summary>
	unsafe class VCANBusFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VCANBus canBusNET = new NET.VCANBus();
			canBusNET.InitializeDataLink((InternalStorage.CAN.CANBus*)poolObject);
			canBusNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (canBusNET);
		}
	};

	/// <summary>
	/// Factory for CANFrame records, wrapped as NET.VCANFrame.
	/// </summary>
	unsafe class VCANFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VCANFrame canFrameNET = new NET.VCANFrame();
			canFrameNET.InitializeDataLink((InternalStorage.CAN.CANFrame*)poolObject);
			canFrameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (canFrameNET);
		}
	};

	/// <summary>
	/// Factory for CANNode records, wrapped as NET.VCANNode.
	/// </summary>
	unsafe class VCANNodeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VCANNode canNodeNET = new NET.VCANNode();
			canNodeNET.InitializeDataLink((InternalStorage.CAN.CANNode*)poolObject);
			canNodeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (canNodeNET);
		}
	};
}
