using System;
using System.IO;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// A file name that is deleted again on Dispose unless Keep is set.
	/// </summary>
	public class TemporaryFile : IDisposable
	{
		private string m_name;
		private bool m_deleteOnDispose;
		private bool m_keep;

		/// <summary>
		/// A new empty file in the temp folder, deleted on Dispose.
		/// </summary>
		public TemporaryFile() : this(true)
		{
		}

		public TemporaryFile(bool deleteOnDispose) : this(Path.GetTempFileName(), deleteOnDispose)
		{
		}

		public TemporaryFile(string filename, bool deleteOnDispose)
		{
			m_name = filename;
			m_deleteOnDispose = deleteOnDispose;
		}

		public string Name
		{
			get { return m_name; }
		}

		public bool Keep
		{
			get { return m_keep; }
			set { m_keep = value; }
		}

		public void Dispose()
		{
			if (m_deleteOnDispose && !m_keep && File.Exists(m_name))
			{
				File.Delete(m_name);
			}
		}
	}
}
