/*
 * Derives the names of on-disk cache files for a converted AUTOSAR database and its converter
 * feedback, and sets a bypass flag when the cache base directory does not exist. Each name joins
 * these parts with underscores: a fixed prefix, the last part of the database path, the network
 * name, and a checksum of the database and property files. It then ends in .FC for content or .CF
 * for feedback. GetSearchPattern builds the same name with '*' in place of the checksum, so a
 * directory search finds the entries of one file and network whatever their checksum.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace FileReaders.AUTOSAR
{
	internal partial class OfflineAUTOSARConverterCache : IAUTOSARConverterCache, IDisposable
	{
		/// <summary>
		/// Static and assigned in every constructor, so all instances share these values, and they
		/// are set before any name is built.
		/// </summary>
		private static string m_seperator;

		private static string m_extensionCF;

		private static string m_extensionFC;

		/// <summary>
		/// Set when the cache base directory is missing at construction or in Init.
		/// </summary>
		private bool m_BypassCache;

		private string m_CacheBasePath;

		public OfflineAUTOSARConverterCache()
		{
			this.m_BypassCache = false;
			OfflineAUTOSARConverterCache.m_extensionCF = ".CF";
			OfflineAUTOSARConverterCache.m_extensionFC = ".FC";
			OfflineAUTOSARConverterCache.m_seperator = "_";
			if (!Directory.Exists(this.GetCacheBasePath()))
			{
				this.m_BypassCache = true;
			}
		}

		public virtual void GetCacheFileNames(string dbFile, string propertyFile, string networkName, ref string contentFileName, ref string feedbackFileName)
		{
			// The checksum is computed once and handed to both names, so GetFileName does not
			// compute it again.
			string crc = this.GetCRC(dbFile, propertyFile);
			contentFileName = this.GetFileName(dbFile, propertyFile, networkName, OfflineAUTOSARConverterCache.m_extensionFC, crc);
			feedbackFileName = this.GetFileName(dbFile, propertyFile, networkName, OfflineAUTOSARConverterCache.m_extensionCF, crc);
		}

		private void Init()
		{
			if (!Directory.Exists(this.GetCacheBasePath()))
			{
				this.m_BypassCache = true;
			}
		}

		private string GetFileName(string dbFile, string propertyFile, string networkName, string extension, string crc)
		{
			string prefix = "DD21ED9F1AA840b4A972DBA4CE6624E3";
			char[] separator = new char[1];
			separator[0] = Path.DirectorySeparatorChar;
			// Only the leaf name is kept. With '\\' as separator, "C:\\db\\sys.arxml", network
			// "CAN1" and checksum "ABC" give prefix_sys.arxml_CAN1_ABC.FC.
			string[] pathParts = dbFile.Split(separator);
			int partCount = pathParts.Length;
			string fileName;
			if (partCount == 0)
			{
				fileName = dbFile;
			}
			else
			{
				fileName = pathParts[partCount - 1];
			}
			// A null or empty checksum is computed here from both input files.
			if (string.IsNullOrEmpty(crc))
			{
				crc = this.GetCRC(dbFile, propertyFile);
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(prefix);
			stringBuilder.Append(OfflineAUTOSARConverterCache.m_seperator);
			stringBuilder.Append(fileName);
			stringBuilder.Append(OfflineAUTOSARConverterCache.m_seperator);
			stringBuilder.Append(networkName);
			stringBuilder.Append(OfflineAUTOSARConverterCache.m_seperator);
			stringBuilder.Append(crc);
			stringBuilder.Append(extension);
			return stringBuilder.ToString();
		}

		private string GetContentFileName(string dbFile, string propertyFile, string networkName, string crc)
		{
			return this.GetFileName(dbFile, propertyFile, networkName, OfflineAUTOSARConverterCache.m_extensionFC, crc);
		}

		private string GetConverterFeedbackFileName(string dbFile, string propertyFile, string networkName, string crc)
		{
			return this.GetFileName(dbFile, propertyFile, networkName, OfflineAUTOSARConverterCache.m_extensionCF, crc);
		}

		private string GetSearchPattern(string dbFile, string networkName, string extension)
		{
			string prefix = "DD21ED9F1AA840b4A972DBA4CE6624E3";
			char[] separator = new char[1];
			separator[0] = Path.DirectorySeparatorChar;
			string[] pathParts = dbFile.Split(separator);
			int partCount = pathParts.Length;
			string fileName;
			if (partCount == 0)
			{
				fileName = dbFile;
			}
			else
			{
				fileName = pathParts[partCount - 1];
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(prefix);
			stringBuilder.Append(OfflineAUTOSARConverterCache.m_seperator);
			stringBuilder.Append(fileName);
			stringBuilder.Append(OfflineAUTOSARConverterCache.m_seperator);
			stringBuilder.Append(networkName);
			stringBuilder.Append(OfflineAUTOSARConverterCache.m_seperator);
			// The wildcard stands where GetFileName puts the checksum.
			stringBuilder.Append("*");
			stringBuilder.Append(extension);
			return stringBuilder.ToString();
		}

		private string GetSearchPatternContent(string dbFile, string networkName)
		{
			return this.GetSearchPattern(dbFile, networkName, OfflineAUTOSARConverterCache.m_extensionFC);
		}

		private string GetSearchPatternFeedback(string dbFile, string networkName)
		{
			return this.GetSearchPattern(dbFile, networkName, OfflineAUTOSARConverterCache.m_extensionCF);
		}

		/// <summary>
		/// Hook for derived classes; it does nothing here.
		/// </summary>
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
