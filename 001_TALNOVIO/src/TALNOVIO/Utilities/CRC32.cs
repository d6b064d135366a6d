using System;
using System.IO;

namespace TALNOVIO.Utilities
{
    /// <summary>
    /// The purpose for this class is to provide a C# implementation of the Crc32 calculation.
    /// The purpose of this was to enable the integration of Crc32 calculations with the .net
    /// streams mechanism.
    /// </summary>
    [CLSCompliant(false)]
    public class CRC32
    {
        #region Constants
        private const int BUFFER_SIZE = 64 * 1024;
        #endregion

        private uint[] crc32Table;

        /// <summary>
        /// Compute the CRC-32 of a specified stream.
        /// </summary>
        /// <param name="stream">The stream who's CRC-32 is to be calculated</param>
        /// <returns>The CRC-32 calculated from the stream</returns>
        public uint GetCrc32(Stream stream)
        {
            // The register starts with all bits set and is inverted at the end. This follows the
            // standard CRC-32 convention.
            uint CRC32Result = 0xFFFFFFFF;
            byte[] tempBuffer = new byte[BUFFER_SIZE];
            int bufferSize = tempBuffer.Length;
            // Reads until Read returns 0. A short read is handled because only bytesRead bytes are
            // processed each pass.
            int bytesRead = stream.Read(tempBuffer, 0, bufferSize);
            while (bytesRead > 0)
            {
                for (int i = 0; i < bytesRead; i++)
                {
                    // Table-driven step. The low byte of the register, XORed with the input byte,
                    // selects an entry that is XORed with the register shifted right by 8.
                    CRC32Result = ((CRC32Result) >> 8) ^ crc32Table[(tempBuffer[i]) ^ ((CRC32Result) & 0x000000FF)];
                }
                bytesRead = stream.Read(tempBuffer, 0, bufferSize);
            }
            return ~CRC32Result;
        }

        /// <summary>
        /// Construct a new CRC32 checksum generator using the standard reversed CRC-32 polynomial
        /// </summary>
        public CRC32()
        {
            UInt32 ulPolynomial = 0xEDB88320;
            crc32Table = new UInt32[256];

            UInt32 ulCrc = 0;
            // Builds one entry for each byte value by running 8 shift-and-XOR steps with the
            // reversed polynomial.
            for (UInt32 i = 0; i < 256; i++)
            {
                ulCrc = i;
                for (UInt32 j = 8; j > 0; j--)
                {
                    if ((ulCrc & 1) == 1)
                    {
                        ulCrc = (ulCrc >> 1) ^ ulPolynomial;
                    }
                    else
                    {
                        ulCrc >>= 1;
                    }
                }
                crc32Table[i] = ulCrc;
            }
        }
    }
}
