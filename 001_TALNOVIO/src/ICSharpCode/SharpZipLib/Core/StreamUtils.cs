using System;
using System.IO;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Provides simple <see cref="Stream"/>" utilities.
	/// </summary>
	public sealed class StreamUtils
	{
		/// <summary>
		/// Read from a <see cref="Stream"/> ensuring all the required data is read.
		/// </summary>
		/// <param name="stream">The stream to read.</param>
		/// <param name="buffer">The buffer to fill.</param>
		public static void ReadFully( Stream stream, byte[] buffer )
		{
			// Fills the whole buffer and throws EndOfStreamException if the stream ends first.
			ReadFully(stream, buffer, 0, buffer.Length);
		}
		
		/// <summary>
		/// Read from a <see cref="Stream"/>" ensuring that the required amount of data is read.
		/// </summary>
		/// <param name="stream">The stream to read data from.</param>
		/// <param name="buffer">The buffer to store data in.</param>
		/// <param name="offset">The offset at which to begin storing data.</param>
		/// <param name="count">The number of bytes of data to store.</param>
		public static void ReadFully(Stream stream, byte[] buffer, int offset, int count)
		{
			if (stream == null)
				throw new ArgumentNullException(nameof(stream));
			
			if (buffer == null)
				throw new ArgumentNullException(nameof(buffer));

			if ( offset < 0 || offset > buffer.Length )
				throw new  ArgumentOutOfRangeException(nameof(offset));
			
            if ( count < 0 || (offset + count) > buffer.Length )
                throw new  ArgumentOutOfRangeException(nameof(count));
            
            // Read may return fewer bytes than asked for, so the loop runs until count is used up.
            // A count of 0 returns at once without reading.
            while ( count > 0 ) {
				int readCount = stream.Read(buffer, offset, count);
				// Zero means the stream ended short, and the bytes read so far stay in the buffer.
				// Example: count 10 against 6 remaining bytes advances offset by 6, then throws.
				if (readCount <= 0)
					throw new EndOfStreamException();
				offset += readCount;
				count -= readCount;
			}
		}

		/// <summary>
		/// Read the entire contents of a <see cref="Stream">stream</see> until end of input is reached.
		/// </summary>
		/// <param name="source">The <see cref="Stream">stream</see> to source data from.</param>
		/// <param name="destination">The <see cref="Stream">stream</see> to write data to.</param>
		/// <param name="buffer">Buffer to use for transfer.</param>
		public static void Copy( Stream source, Stream destination, byte[] buffer )
		{
			if (source == null) 
			{
				throw new ArgumentNullException(nameof(source));
			}
			
			if (destination == null) 
			{
				throw new ArgumentNullException(nameof(destination));
			}

			if (buffer == null) 
			{
				throw new ArgumentNullException(nameof(buffer));
			}
			
			// Ensure a reasonable size of buffer is used without being prohibitive.
			if ( buffer.Length < 128 ) 
			{
				throw new ArgumentException("Buffer is too small", "buffer");
			}

			// Copying runs until Read returns 0. Neither stream is closed or rewound, and the
			// destination is flushed once at the end.
			bool copying = true;
			
			while ( copying ) {
				int bytesRead = source.Read(buffer, 0, buffer.Length);
				if ( bytesRead > 0 ) {
					destination.Write(buffer, 0, bytesRead);
				} else {
					destination.Flush();
					copying = false;
				}
			}
		}

		/// <summary>
		/// Private so the class cannot be instantiated, since every member is static.
		/// </summary>
		private StreamUtils()
		{
		}
		
	}	
}
