/*
 * Declares a cache for AUTOSAR conversion results, keyed by database file, property file and
 * network name, holding the converted FIBEX or DBC content and the converter feedback.
 */
namespace FileReaders.AUTOSAR
{
  internal interface IAUTOSARConverterCache
  {
    bool GetCachedConvertedFile(string dbFile, string propertyFile, string networkName, ref string convertedFIBEXorDBC, ref string converterFeedback);
    void StoreCachedConvertedFile(string dbFile, string propertyFile, string networkName, string convertedFIBEXorDBC, string converterFeedback);

    void GetCacheFileNames(string dbFile, string propertyFile, string networkName, ref string contentFileName, ref string feedbackFileName);
  }
}
