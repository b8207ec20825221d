/*
 * Keeps converted AUTOSAR results in memory, at most 16, keyed by database file, network name and
 * the file's last write time. A lookup hits only if the file's current last write time equals the
 * stored one, so a changed file misses. Each store or hit gives the entry an access key one above
 * the highest in the list. When the list is full, the entry with the lowest key is dropped, so the
 * least recently used result goes first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace FileReaders.AUTOSAR
{
	internal class OnlineAUTOSARConverterCache : IAUTOSARConverterCache, IDisposable
	{
		/// <summary>
		/// A struct: a copy read from the list must be written back for changes to stick.
		/// </summary>
		private struct _CacheEntry
		{
			public string dbFile;

			public string networkName;

			/// <summary>
			/// Holds a boxed DateTime; Equals on it compares the time values, not the boxes.
			/// </summary>
			public ValueType fileTime;

			public uint accessKey;

			public string convertedFIBEXorDBC;

			public string converterFeedback;
		}

		private IList<_CacheEntry> m_Cache;

		// The number of converted results kept.
		private const int MaxCacheEntries = 16;

		public OnlineAUTOSARConverterCache()
		{
			this.m_Cache = new List<_CacheEntry>();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetCachedConvertedFile(string dbFile, string propertyFile, string networkName, ref string convertedFIBEXorDBC, ref string converterFeedback)
		{
			ValueType fileTime = null;
			// If the file time cannot be read, the lookup misses.
			if (!OnlineAUTOSARConverterCache.GetFileTime(dbFile, ref fileTime))
			{
				return false;
			}
			for (int index = 0; index < this.m_Cache.Count; index++)
			{
				_CacheEntry entry = this.m_Cache[index];
				if (entry.dbFile == dbFile && entry.networkName == networkName && entry.fileTime.Equals(fileTime))
				{
					entry.accessKey = this.GetHighestAccessKey() + 1u;
					// Writing the copy back keeps the raised key, marking the entry as most
					// recently used.
					this.m_Cache[index] = entry;
					convertedFIBEXorDBC = entry.convertedFIBEXorDBC;
					converterFeedback = entry.converterFeedback;
					return true;
				}
			}
			return false;
		}

		// Replaces the entry of the same file and network (an older file time); when the cache is full, the entry used
		// longest ago (lowest access key) makes room.
		public virtual void StoreCachedConvertedFile(string dbFile, string propertyFile, string networkName, string convertedFIBEXorDBC, string converterFeedback)
		{
			ValueType fileTime = null;
			if (!OnlineAUTOSARConverterCache.GetFileTime(dbFile, ref fileTime))
			{
				return;
			}
			// Runs backwards so RemoveAt does not shift entries not yet checked.
			for (int index = this.m_Cache.Count - 1; index >= 0; index--)
			{
				if (this.m_Cache[index].dbFile == dbFile && this.m_Cache[index].networkName == networkName)
				{
					this.m_Cache.RemoveAt(index);
				}
			}
			// Example: sixteen entries hold keys 3 to 18 and none matches the pair; the key-3
			// entry is dropped and the new one gets 19.
			if (this.m_Cache.Count >= OnlineAUTOSARConverterCache.MaxCacheEntries)
			{
				int oldest = 0;
				for (int index = 1; index < this.m_Cache.Count; index++)
				{
					if (this.m_Cache[index].accessKey < this.m_Cache[oldest].accessKey)
					{
						oldest = index;
					}
				}
				this.m_Cache.RemoveAt(oldest);
			}
			_CacheEntry entry = new _CacheEntry();
			entry.dbFile = dbFile;
			entry.networkName = networkName;
			entry.fileTime = fileTime;
			entry.accessKey = this.GetHighestAccessKey() + 1u;
			entry.convertedFIBEXorDBC = convertedFIBEXorDBC;
			entry.converterFeedback = converterFeedback;
			this.m_Cache.Add(entry);
		}

		// The cache is kept in memory: it has no files.
		public virtual void GetCacheFileNames(string dbFile, string propertyFile, string networkName, ref string contentFileName, ref string feedbackFileName)
		{
			contentFileName = string.Empty;
			feedbackFileName = string.Empty;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private static bool GetFileTime(string fileName, ref ValueType fileTimeOut)
		{
			try
			{
				// Any exception, such as from a bad path, yields false and leaves fileTimeOut
				// unchanged.
				FileInfo fileInfo = new FileInfo(fileName);
				DateTime lastWriteTime = fileInfo.LastWriteTime;
				fileTimeOut = lastWriteTime;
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
			// Starts at 0, so an empty cache yields 0 and the first entry gets key 1.
			uint result = 0u;
			try
			{
				while (enumerator.MoveNext())
				{
					_CacheEntry current = enumerator.Current;
					uint accessKey = current.accessKey;
					result = ((result > accessKey) ? result : accessKey);
				}
			}
			finally
			{
				if (enumerator != null)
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
