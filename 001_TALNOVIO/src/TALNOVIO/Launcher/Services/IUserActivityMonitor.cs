/*
 * Declares Win32 interop structs; LASTINPUTINFO.cbSize must hold the struct size, 8 bytes, before
 * GetLastInputInfo fills it.
 */
using System.Runtime.InteropServices;

namespace TALNOVIO.Launcher.Services
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct LASTINPUTINFO
	{
		public uint cbSize;
		public uint dwTime;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct POINT
	{
		public int X;
		public int Y;
	}
}
