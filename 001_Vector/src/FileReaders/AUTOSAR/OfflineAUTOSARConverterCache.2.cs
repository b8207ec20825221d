using System;
using System.Runtime.InteropServices;

namespace FileReaders.AUTOSAR
{
	internal partial class OfflineAUTOSARConverterCache
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetCachedConvertedFile(string dbFile, string propertyFile, string networkName, ref string convertedFIBEXorDBC, ref string converterFeedback)
		{
			throw new NotImplementedException(); // issue 12: offline converter cache lookup
		}

		public virtual void StoreCachedConvertedFile(string dbFile, string propertyFile, string networkName, string convertedFIBEXorDBC, string converterFeedback)
		{
			throw new NotImplementedException(); // issue 12: offline converter cache store
		}

		private string GetCacheBasePath()
		{
			throw new NotImplementedException(); // issue 12: offline converter cache folder
		}

		private string GetCRC(string dbFile, string propertyFile)
		{
			throw new NotImplementedException(); // issue 12: checksum of the database and property files
		}
	}
}
