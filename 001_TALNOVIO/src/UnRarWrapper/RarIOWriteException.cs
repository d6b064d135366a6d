using System;

namespace UnRarWrapper
{
	/// <summary>
	/// Writing a file extracted from a RAR archive failed; ErrorID tells the likely cause.
	/// </summary>
	public class RarIOWriteException : RarIOException
	{
		private WriteIOErrorID m_errorID;

		public WriteIOErrorID ErrorID
		{
			get { return m_errorID; }
		}

		public RarIOWriteException(WriteIOErrorID errorID, string message, Exception innerException)
			: base(message, innerException)
		{
			m_errorID = errorID;
		}
	}
}
