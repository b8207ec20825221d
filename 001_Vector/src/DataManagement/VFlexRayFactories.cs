/*
 * Supplies the factories for the FlexRay record types and the frame timings, using the same three
 * steps as the common factories. Each one builds a new NET wrapper and calls InitializeDataLink
 * with the pool pointer read as the matching InternalStorage.FlexRay record. It then calls
 * InitializeEnvironment with the lookup and the database environment. The using directive lets the
 * AbsolutelyScheduledTiming cast be written without its namespace, while the other casts spell it
 * out. A pool object handed to the wrong factory would be reinterpreted as a record of another
 * layout, so the caller must choose the factory by the object's type.
 */
using InternalStorage.FlexRay;

namespace DataManagement
{
	/// <summary>
	/// Factory for FlexRayCluster records, wrapped as NET.VFlexRayCluster.
	/// </summary>
	unsafe class VFlexRayClusterFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFlexRayCluster flexRayClusterNET = new NET.VFlexRayCluster();
			// The pool pointer is read as a FlexRayCluster with no type check before the wrapper
			// binds to it, and the environment follows.
			flexRayClusterNET.InitializeDataLink((InternalStorage.FlexRay.FlexRayCluster*)poolObject);
			flexRayClusterNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (flexRayClusterNET);
		}
	};

	/// <summary>
	/// Factory for FlexRayWakeUp records, wrapped as NET.VFlexRayWakeUp.
	/// </summary>
	unsafe class VFlexRayWakeUpFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFlexRayWakeUp flexRayWakeUpNET = new NET.VFlexRayWakeUp();
			flexRayWakeUpNET.InitializeDataLink((InternalStorage.FlexRay.FlexRayWakeUp*)poolObject);
			flexRayWakeUpNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (flexRayWakeUpNET);
		}
	};

	/// <summary>
	/// Factory for FlexRayController records, wrapped as NET.VFlexRayController.
	/// </summary>
	unsafe class VFlexRayControllerFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFlexRayController flexRayControllerNET = new NET.VFlexRayController();
			flexRayControllerNET.InitializeDataLink((InternalStorage.FlexRay.FlexRayController*)poolObject);
			flexRayControllerNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (flexRayControllerNET);
		}
	};

	/// <summary>
	/// Factory for FlexRayNode records, wrapped as NET.VFlexRayNode.
	/// </summary>
	unsafe class VFlexRayNodeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFlexRayNode flexRayNodeNET = new NET.VFlexRayNode();
			flexRayNodeNET.InitializeDataLink((InternalStorage.FlexRay.FlexRayNode*)poolObject);
			flexRayNodeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (flexRayNodeNET);
		}
	};

	/// <summary>
	/// Factory for FlexRayFrame records; the wrapper class here is NET.VFlexRayFrame2 rather than a
	/// class named after the record.
	/// </summary>
	unsafe class VFlexRayFrameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			// Only the wrapper type differs; the data link and environment steps match the other
			// factories.
			NET.VFlexRayFrame2 flexRayFrameNET = new NET.VFlexRayFrame2();
			flexRayFrameNET.InitializeDataLink((InternalStorage.FlexRay.FlexRayFrame*)poolObject);
			flexRayFrameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (flexRayFrameNET);
		}
	};

	/// <summary>
	/// Factory for MappedFlexRayPDU records, wrapped as NET.VMappedFlexRayPDU.
	/// </summary>
	unsafe class VMappedFlexRayPDUFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VMappedFlexRayPDU mappedFlexRayPduNET = new NET.VMappedFlexRayPDU();
			mappedFlexRayPduNET.InitializeDataLink((InternalStorage.FlexRay.MappedFlexRayPDU*)poolObject);
			mappedFlexRayPduNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (mappedFlexRayPduNET);
		}
	};

	/// <summary>
	/// Factory for FlexRayPDU records, wrapped as NET.VFlexRayPDU.
	/// </summary>
	unsafe class VFlexRayPDUFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFlexRayPDU flexRayPduNET = new NET.VFlexRayPDU();
			flexRayPduNET.InitializeDataLink((InternalStorage.FlexRay.FlexRayPDU*)poolObject);
			flexRayPduNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (flexRayPduNET);
		}
	};

	/// <summary>
	/// Factory for EventControlledTiming records, wrapped as NET.VEventControlledTiming.
	/// </summary>
	unsafe class VEventControlledTimingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VEventControlledTiming eventControlledTimingNET = new NET.VEventControlledTiming();
			eventControlledTimingNET.InitializeDataLink((InternalStorage.FlexRay.EventControlledTiming*)poolObject);
			eventControlledTimingNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (eventControlledTimingNET);
		}
	};

	/// <summary>
	/// Factory for RequestControlledTiming records, wrapped as NET.VRequestControlledTiming.
	/// </summary>
	unsafe class VRequestControlledTimingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VRequestControlledTiming requestControlledTimingNET = new NET.VRequestControlledTiming();
			requestControlledTimingNET.InitializeDataLink((InternalStorage.FlexRay.RequestControlledTiming*)poolObject);
			requestControlledTimingNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (requestControlledTimingNET);
		}
	};

	/// <summary>
	/// Factory for FlexRayTimeRange records, wrapped as NET.VFlexRayTimeRange.
	/// </summary>
	unsafe class VFlexRayTimeRangeFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VFlexRayTimeRange flexRayTimeRangeNET = new NET.VFlexRayTimeRange();
			flexRayTimeRangeNET.InitializeDataLink((InternalStorage.FlexRay.FlexRayTimeRange*)poolObject);
			flexRayTimeRangeNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (flexRayTimeRangeNET);
		}
	};

	/// <summary>
	/// Factory for CyclicTiming records, wrapped as NET.VCyclicTiming.
	/// </summary>
	unsafe class VCyclicTimingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VCyclicTiming cyclicTimingNET = new NET.VCyclicTiming();
			cyclicTimingNET.InitializeDataLink((InternalStorage.FlexRay.CyclicTiming*)poolObject);
			cyclicTimingNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (cyclicTimingNET);
		}
	};

	/// <summary>
	/// Factory for AbsolutelyScheduledTiming records, wrapped as NET.VAbsolutelyScheduledTiming.
	/// </summary>
	unsafe class VAbsolutelyScheduledTimingFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VAbsolutelyScheduledTiming absolutelyScheduledTimingNET = new NET.VAbsolutelyScheduledTiming();
			// The only cast here without a namespace; it resolves through the using directive for
			// InternalStorage.FlexRay at the top.
			absolutelyScheduledTimingNET.InitializeDataLink((AbsolutelyScheduledTiming*)poolObject);
			absolutelyScheduledTimingNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (absolutelyScheduledTimingNET);
		}
	};

	/// <summary>
	/// Factory for the frame-name records of InternalStorage.FlexRay, wrapped as the NET class of
	/// the same name.
	/// </summary>
	unsafe class VOriginalFlexRayFrameNameFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VOriginalFlexRayFrameName originalFlexRayFrameNameNET = new NET.VOriginalFlexRayFrameName();
			originalFlexRayFrameNameNET.InitializeDataLink((InternalStorage.FlexRay.OriginalFlexRayFrameName*)poolObject);
			originalFlexRayFrameNameNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (originalFlexRayFrameNameNET);
		}
	};

	/// <summary>
	/// Factory for Condition records of InternalStorage.FlexRay, wrapped as NET.VCondition.
	/// </summary>
	unsafe class VConditionFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VCondition conditionNET = new NET.VCondition();
			conditionNET.InitializeDataLink((InternalStorage.FlexRay.Condition*)poolObject);
			conditionNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (conditionNET);
		}
	};
}
