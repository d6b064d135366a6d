using System.IO;

namespace TALNOVIO.Utilities
{
	public static class StreamUtilities
	{
		/// <summary>
		/// Copies from the current position of input to its end; neither stream is closed.
		/// </summary>
		public static void CopyStream(Stream input, Stream output)
		{
			byte[] buffer = new byte[64 * 1024];
			int read;
			while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				output.Write(buffer, 0, read);
			}
		}

		public static void CopyStreamToFile(Stream input, string filename)
		{
			using (FileStream output = new FileStream(filename, FileMode.Create, FileAccess.Write))
			{
				CopyStream(input, output);
			}
		}
	}
}
