using System;
using System.IO;
using System.Runtime.InteropServices;

namespace FileReaders.AUTOSAR
{
	// The converted results are kept as files in the cache folder (AUTOSARConverterCache in the application's folder), one
	// content file (.FC) and one feedback file (.CF) per database file, network and CRC of the database and property files,
	// each holding one BinaryWriter string like the files of the converter.
	internal partial class OfflineAUTOSARConverterCache
	{
		/// <summary>
		/// Built on first use by UpdateCRC and shared by every instance; each build produces the
		/// same table.
		/// </summary>
		private static uint[] m_CRCTable;

		// True when the cache folder does not exist: the cache then neither finds nor keeps anything.
		internal bool IsBypassed
		{
			get { return this.m_BypassCache; }
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool GetCachedConvertedFile(string dbFile, string propertyFile, string networkName, ref string convertedFIBEXorDBC, ref string converterFeedback)
		{
			// A bypassed cache always reports a miss.
			if (this.m_BypassCache)
			{
				return false;
			}
			// The CRC covers the file contents, so an edited database or property file gets a new
			// file name and misses, even when its path is unchanged.
			string crc = this.GetCRC(dbFile, propertyFile);
			string contentFile = Path.Combine(this.GetCacheBasePath(), this.GetContentFileName(dbFile, propertyFile, networkName, crc));
			string feedbackFile = Path.Combine(this.GetCacheBasePath(), this.GetConverterFeedbackFileName(dbFile, propertyFile, networkName, crc));
			// Both files must exist; a content file without its feedback file counts as a miss.
			if (!File.Exists(contentFile) || !File.Exists(feedbackFile))
			{
				return false;
			}
			convertedFIBEXorDBC = OfflineAUTOSARConverterCache.ReadCacheFile(contentFile);
			converterFeedback = OfflineAUTOSARConverterCache.ReadCacheFile(feedbackFile);
			return true;
		}

		// Removes the files of the same database file and network kept for another CRC, then writes the new ones.
		public virtual void StoreCachedConvertedFile(string dbFile, string propertyFile, string networkName, string convertedFIBEXorDBC, string converterFeedback)
		{
			if (this.m_BypassCache)
			{
				return;
			}
			// Every file of this database file and network is deleted first, including any for the
			// current CRC, so at most one pair per database file and network remains.
			string basePath = this.GetCacheBasePath();
			foreach (string outdatedFile in Directory.GetFiles(basePath, this.GetSearchPatternContent(dbFile, networkName)))
			{
				File.Delete(outdatedFile);
			}
			foreach (string outdatedFile in Directory.GetFiles(basePath, this.GetSearchPatternFeedback(dbFile, networkName)))
			{
				File.Delete(outdatedFile);
			}
			string crc = this.GetCRC(dbFile, propertyFile);
			OfflineAUTOSARConverterCache.WriteCacheFile(Path.Combine(basePath, this.GetContentFileName(dbFile, propertyFile, networkName, crc)), convertedFIBEXorDBC);
			OfflineAUTOSARConverterCache.WriteCacheFile(Path.Combine(basePath, this.GetConverterFeedbackFileName(dbFile, propertyFile, networkName, crc)), converterFeedback);
		}

		private string GetCacheBasePath()
		{
			if (this.m_CacheBasePath == null)
			{
				this.m_CacheBasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AUTOSARConverterCache");
			}
			return this.m_CacheBasePath;
		}

		// CRC-32 (IEEE 802.3) of the database file's bytes followed by the property file's bytes, as 8 hex digits.
		private string GetCRC(string dbFile, string propertyFile)
		{
			// Standard CRC-32: start with all ones, invert at the end. Empty input gives
			// 0xFFFFFFFF ^ 0xFFFFFFFF, which is "00000000".
			uint crc = 0xFFFFFFFFu;
			crc = OfflineAUTOSARConverterCache.UpdateCRC(crc, File.ReadAllBytes(dbFile));
			// A null or empty property file adds nothing to the CRC. A missing database file makes
			// File.ReadAllBytes throw.
			if (!string.IsNullOrEmpty(propertyFile))
			{
				crc = OfflineAUTOSARConverterCache.UpdateCRC(crc, File.ReadAllBytes(propertyFile));
			}
			return (crc ^ 0xFFFFFFFFu).ToString("X8");
		}

		private static uint UpdateCRC(uint crc, byte[] bytes)
		{
			if (OfflineAUTOSARConverterCache.m_CRCTable == null)
			{
				uint[] table = new uint[256];
				for (uint index = 0u; index < 256u; index++)
				{
					uint value = index;
					for (int bit = 0; bit < 8; bit++)
					{
						// Reflected polynomial, processing the least significant bit first.
						value = ((value & 1u) != 0u) ? (0xEDB88320u ^ (value >> 1)) : (value >> 1);
					}
					table[index] = value;
				}
				OfflineAUTOSARConverterCache.m_CRCTable = table;
			}
			for (int index = 0; index < bytes.Length; index++)
			{
				// Table-driven step, one byte per lookup. Both files feed one running CRC, so the
				// order database file then property file matters.
				crc = OfflineAUTOSARConverterCache.m_CRCTable[(crc ^ bytes[index]) & 0xFFu] ^ (crc >> 8);
			}
			return crc;
		}

		private static string ReadCacheFile(string fileName)
		{
			BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read));
			try
			{
				// BinaryReader.ReadString reads the length-prefixed UTF-8 string that
				// BinaryWriter.Write(string) wrote.
				return reader.ReadString();
			}
			finally
			{
				reader.Close();
			}
		}

		private static void WriteCacheFile(string fileName, string text)
		{
			// FileMode.Create truncates an existing file. Closing the writer also closes the
			// stream.
			BinaryWriter writer = new BinaryWriter(new FileStream(fileName, FileMode.Create));
			try
			{
				writer.Write(text);
			}
			finally
			{
				writer.Close();
			}
		}
	}
}
