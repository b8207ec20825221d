using System;

namespace DataManagement
{
	unsafe class VSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VSignal
		}
	};

	unsafe class VMappedSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VMappedSignal
		}
	};

	unsafe class VEnvVarFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VEnvVar
		}
	};

	unsafe class VDatabaseFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VDatabase
		}
	};

	unsafe class VEnvVarNodeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VEnvVarNode
		}
	};

	unsafe class VNodeTxFrameOrPDUFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VNodeTxFrameOrPDU
		}
	};

	unsafe class VNodeRxSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VNodeRxSignal
		}
	};

	unsafe class VMappedGroupSignalFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VMappedGroupSignal
		}
	};

	unsafe class VMappedSignalGroupFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VMappedSignalGroup
		}
	};

	unsafe class VSignalGroupFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VSignalGroup
		}
	};

	unsafe class VLinearEncodingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VLinearEncoding
		}
	};

	unsafe class VTextualEncodingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VTextualEncoding
		}
	};

	unsafe class VMultiplexorValueRangeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VMultiplexorValueRange
		}
	};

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

	unsafe class VGlobalValueTableFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 6: NET.VGlobalValueTable
		}
	};

	unsafe class VCANBusFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VCANBus
		}
	};

	unsafe class VCANFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VCANFrame
		}
	};

	unsafe class VCANNodeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			throw new NotImplementedException(); // issue 5: NET.VCANNode
		}
	};
}
