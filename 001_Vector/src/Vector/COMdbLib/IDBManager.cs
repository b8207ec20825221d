/*
 * Top-level entry point of the database library. It holds a configuration value and opens and
 * closes databases, either from a file or from network infos read out of a file. It exposes the
 * sets of databases, environment variables and networks, and returns version numbers through ref
 * arguments. It serializes a database into a caller's byte array, with a separate call giving the
 * byte length needed. It also creates signal value conversions and runtime values, each with a
 * matching Delete call, and registers an assert callback.
 */
namespace Vector.COMdbLib
{
  public interface IDBManager
  {
    void Delete();
    long Configuration { get; }
    IDatabaseSet Databases { get; }

    IEnvVarSet EnvVars { get; }
    IDBNetworkSet DBNetworks { get; }

    void SetConfiguration(long configuration);
    OpenDatabaseResult OpenDatabase(string dbFile, ref IDatabase databaseOut);
    void CloseDatabase(IDatabase database);

    INetworkInfoSet GetNetworkInfosOfDatabaseFile(string dbFile);
    void OpenDatabasesByNetworkInfos(INetworkInfoSet networkInfos);
    INetworkInfoSet CreateEmptyNetworkInfoSet();

    void GetVersionInfo(ref uint major, ref uint minor, ref uint build, ref string versionString);

    uint GetDatabaseByteLengthForSerialization(IDatabase database);
    bool SerializeDatabase(IDatabase database, byte[] destinationMemory);

    ISignalValueConversion CreateSignalValueConversion(uint bitcount, SignalValueType signalValueType, bool isSigned, double min, double max, double factor, double offset);
    void DeleteSignalValueConversion(ISignalValueConversion signalValueConversion);

    ISignalRuntimeValue CreateSignalRuntimeValue(uint bitcount, SignalValueType signalValueType, bool isSigned, double min, double max, double factor, double offset, uint startbit, bool bIsMotorola);
    void DeleteSignalRuntimeValue(ISignalRuntimeValue signalRuntimeValue);

    void RegisterAssertCallback(IAssertCallback assertCallback);
  }
}
