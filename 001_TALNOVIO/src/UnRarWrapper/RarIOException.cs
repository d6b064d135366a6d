using System;
using System.IO;

namespace UnRarWrapper
{
	/// <summary>
	/// Reading a RAR archive failed.
	/// </summary>
	public class RarIOException : IOException
	{
		public RarIOException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
