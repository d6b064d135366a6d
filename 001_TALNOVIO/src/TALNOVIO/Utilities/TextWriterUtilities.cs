using System.IO;

namespace TALNOVIO.Utilities
{
	public static class TextWriterUtilities
	{
		/// <summary>
		/// Writes and flushes one line; a null writer (logging off) writes nothing.
		/// </summary>
		public static void WriteLine(TextWriter writer, string text)
		{
			if (writer != null)
			{
				lock (writer)
				{
					writer.WriteLine(text);
					writer.Flush();
				}
			}
		}
	}
}
