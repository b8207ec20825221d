/*
 * Builds new wrappers over FlexRay SignalTrigger and SystemTrigger pool records, using the same
 * construct, bind, initialize sequence as the other single-object factories.
 */
namespace DataManagement
{
	unsafe class VSignalTriggerFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VSignalTrigger signalTriggerNET = new NET.VSignalTrigger();
			signalTriggerNET.InitializeDataLink((InternalStorage.FlexRay.SignalTrigger*)poolObject);
			signalTriggerNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (signalTriggerNET);
		}
	};

	unsafe class VSystemTriggerFactoryNET : VSingleObjectFactoryNET
	{
		public override Vector.COMdbLib.ICOMdbLibObject CreateObject(InternalStorage.PoolObject* poolObject, IDatabaseEnvironmentNET databaseEnvironmentNET, IBusinessObjectLookupNET* boLookup)
		{
			NET.VSystemTrigger systemTriggerNET = new NET.VSystemTrigger();
			// The pool pointer is cast without a type check, so it must point to a SystemTrigger
			// record.
			systemTriggerNET.InitializeDataLink((InternalStorage.FlexRay.SystemTrigger*)poolObject);
			systemTriggerNET.InitializeEnvironment(boLookup, databaseEnvironmentNET);
			return (systemTriggerNET);
		}
	};
}
