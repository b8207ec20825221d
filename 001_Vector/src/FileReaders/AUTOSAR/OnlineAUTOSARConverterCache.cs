using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace FileReaders.AUTOSAR
{
	internal class OnlineAUTOSARConverterCache : IAUTOSARConverterCache, IDisposable
	{
		private struct _CacheEntry
		{
			public string dbFile;

			public string networkName;

			public ValueType fileTime;

			public uint accessKey;

			public string convertedFIBEXorDBC;

			public string converterFeedback;
		}

		private IList<_CacheEntry> m_Cache;

		public OnlineAUTOSARConverterCache()
		{
			this.m_Cache = new List<_CacheEntry>();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetCachedConvertedFile(string dbFile, string propertyFile, string networkName, ref string convertedFIBEXorDBC, ref string converterFeedback)
		{
			return false;
		}

		public virtual void StoreCachedConvertedFile(string dbFile, string propertyFile, string networkName, string convertedFIBEXorDBC, string converterFeedback)
		{
		}

		public virtual void GetCacheFileNames(string dbFile, string propertyFile, string networkName, ref string contentFileName, ref string feedbackFileName)
		{
			throw new NotImplementedException(); // issue 12: online converter cache file names
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private static bool GetFileTime(string fileName, ref ValueType fileTimeOut)
		{
			try
			{
				FileInfo fileInfo = new FileInfo(fileName);
				DateTime creationTime = fileInfo.CreationTime;
				fileTimeOut = creationTime;
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		private uint GetHighestAccessKey()
		{
			IEnumerator<_CacheEntry> enumerator = this.m_Cache.GetEnumerator();
			uint result = 0u;
			try
			{
				while (enumerator.MoveNext())
				{
					_CacheEntry current = enumerator.Current;
					uint accessKey = current.accessKey;
					uint accessKey2 = result;
					result = ((accessKey2 > accessKey) ? accessKey2 : accessKey);
				}
			}
			finally
			{
				bool flag = enumerator != null;
				if (flag)
				{
					enumerator.Dispose();
				}
			}
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
