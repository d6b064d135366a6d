// Stand-in for the UnRarNet library (outside code that no package registry serves): only the
// members this project calls, written from its callers. The reading is handed on to SharpCompress.
using System;
using System.IO;
using SharpCompress.Readers;
using SharpCompress.Readers.Rar;

namespace UnRarNet
{
	/// <summary>
	/// Walks the entries of a RAR archive read from a stream, one header at a time: ReadHeader
	/// moves to the next entry, which Extract writes out (or the next ReadHeader skips). The
	/// stream stays open after Close.
	/// </summary>
	public class RarFile
	{
		private Stream m_stream;
		private RarReader m_reader;
		private RarFileInfo m_currentFile;

		public RarFile(Stream stream)
		{
			m_stream = stream;
		}

		public RarFileInfo CurrentFile
		{
			get { return m_currentFile; }
		}

		public void Open(OpenMode mode)
		{
			ReaderOptions options = new ReaderOptions();
			options.LeaveStreamOpen = true;
			m_reader = RarReader.Open(m_stream, options);
			m_currentFile = null;
		}

		/// <summary>
		/// Moves to the next entry; false at the end of the archive.
		/// </summary>
		public bool ReadHeader()
		{
			if (!m_reader.MoveToNextEntry())
			{
				m_currentFile = null;
				return false;
			}
			m_currentFile = new RarFileInfo(m_reader.Entry.Key, m_reader.Entry.Size, m_reader.Entry.IsDirectory);
			return true;
		}

		/// <summary>
		/// Writes the current entry to destinationName.
		/// </summary>
		public void Extract(string destinationName)
		{
			using (FileStream output = File.Create(destinationName))
			{
				m_reader.WriteEntryTo(output);
			}
		}

		public void Close()
		{
			if (m_reader != null)
			{
				m_reader.Dispose();
				m_reader = null;
			}
		}
	}

	/// <summary>
	/// One archive entry. FileName uses this system's directory separator.
	/// </summary>
	public class RarFileInfo
	{
		private string m_fileName;
		private long m_unpackedSize;
		private bool m_isDirectory;

		public RarFileInfo(string fileName, long unpackedSize, bool isDirectory)
		{
			m_fileName = fileName.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
			m_unpackedSize = unpackedSize;
			m_isDirectory = isDirectory;
		}

		public string FileName
		{
			get { return m_fileName; }
		}

		public long UnpackedSize
		{
			get { return m_unpackedSize; }
		}

		public bool IsDirectory
		{
			get { return m_isDirectory; }
		}
	}
}
