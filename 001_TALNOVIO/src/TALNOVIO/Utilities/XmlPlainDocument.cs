using System.IO;
using System.Xml;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// An XmlDocument tied to a file name: loaded from a file or a stream, saved to m_filename.
	/// </summary>
	public class XmlPlainDocument
	{
		protected string m_filename;
		protected XmlDocument m_document = new XmlDocument();

		public void Load(string filename)
		{
			m_document.Load(filename);
		}

		public void Load(Stream stream)
		{
			m_document.Load(stream);
		}

		public virtual void Save()
		{
			m_document.Save(m_filename);
		}
	}
}
