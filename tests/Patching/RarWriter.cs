using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TALNOVIO.Tests.Patching
{
	/// <summary>
	/// Writes a RAR 4.x archive of stored (uncompressed) files, since no free tool writes RAR:
	/// marker block, main header, one file header plus data per file, end-of-archive block.
	/// Names use '\' between folders, as RAR stores them.
	/// </summary>
	static class RarWriter
	{
		public static byte[] Write(IEnumerable<KeyValuePair<string, byte[]>> files)
		{
			var output = new MemoryStream();
			output.Write(new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 }, 0, 7);
			Block(output, 0x73, 0, new byte[6]);
			foreach (KeyValuePair<string, byte[]> file in files) {
				byte[] name = Encoding.ASCII.GetBytes(file.Key.Replace('/', '\\'));
				var body = new BinaryWriter(new MemoryStream());
				body.Write(file.Value.Length);          // packed size
				body.Write(file.Value.Length);          // unpacked size
				body.Write((byte)2);                    // host OS: Win32
				body.Write(Crc32(file.Value));
				body.Write((uint)((40 << 25) | (1 << 21) | (1 << 16))); // DOS time: 2020-01-01
				body.Write((byte)20);                   // version needed: 2.0
				body.Write((byte)0x30);                 // method: store
				body.Write((short)name.Length);
				body.Write(0x20);                       // attributes: archive
				body.Write(name);
				Block(output, 0x74, 0x8000, ((MemoryStream)body.BaseStream).ToArray());
				output.Write(file.Value, 0, file.Value.Length);
			}
			Block(output, 0x7B, 0x4000, new byte[0]);
			return output.ToArray();
		}

		/// <summary>HEAD_CRC (low 16 bits of the CRC32 of the rest), HEAD_TYPE, HEAD_FLAGS, HEAD_SIZE, then the rest.</summary>
		static void Block(Stream output, byte type, ushort flags, byte[] rest)
		{
			var header = new List<byte> { type, (byte)flags, (byte)(flags >> 8), (byte)(7 + rest.Length), (byte)((7 + rest.Length) >> 8) };
			header.AddRange(rest);
			uint crc = Crc32(header.ToArray());
			output.WriteByte((byte)crc);
			output.WriteByte((byte)(crc >> 8));
			output.Write(header.ToArray(), 0, header.Count);
		}

		static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data) {
				crc ^= b;
				for (int i = 0; i < 8; i++)
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			return ~crc;
		}
	}
}
