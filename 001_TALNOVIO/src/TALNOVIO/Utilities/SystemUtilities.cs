using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Facts about the running program and the operating system.
	/// </summary>
	public static class SystemUtilities
	{
		public enum TOKEN_ELEVATION_TYPE
		{
			TokenElevationTypeDefault = 1,
			TokenElevationTypeFull,
			TokenElevationTypeLimited
		}

		public enum WindowsVersion
		{
			Unknown,
			Win95,
			Win98,
			WinMe,
			WinNT4,
			Win2000,
			WinXP,
			Win2003,
			WinVista,
			Win7OrLater
		}

		/// <summary>
		/// Arguments collected for one elevated registry edit (" EditReg key name value" each).
		/// </summary>
		public static string AdditionalNCAccessArguments = "";

		const int TokenElevationTypeInformationClass = 18;

		[DllImport("advapi32.dll", SetLastError = true)]
		static extern bool GetTokenInformation(IntPtr tokenHandle, int tokenInformationClass, out int tokenInformation, int tokenInformationLength, out int returnLength);

		[DllImport("kernel32.dll")]
		static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);

		/// <summary>
		/// The folder the program was started from, also when its files run from a shadow copy.
		/// </summary>
		public static string GetOriginalAppDirectory()
		{
			return AppDomain.CurrentDomain.BaseDirectory;
		}

		/// <summary>
		/// The full path of the program file the process was started with.
		/// </summary>
		public static string GetModuleName()
		{
			return Path.GetFullPath(Environment.GetCommandLineArgs()[0]);
		}

		public static string GetModuleDirectory()
		{
			return Path.GetDirectoryName(GetModuleName());
		}

		public static string GetWindowsDirectory()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.Windows);
		}

		public static bool IsWinNTOrBetter()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT;
		}

		public static bool IsOSVista()
		{
			return GetFriendlyWindowsVersion() == WindowsVersion.WinVista;
		}

		public static bool IsVistaOrBetter()
		{
			return IsWinNTOrBetter() && Environment.OSVersion.Version.Major >= 6;
		}

		public static WindowsVersion GetFriendlyWindowsVersion()
		{
			OperatingSystem os = Environment.OSVersion;
			Version v = os.Version;
			if (os.Platform == PlatformID.Win32Windows)
			{
				if (v.Minor == 0) return WindowsVersion.Win95;
				if (v.Minor == 10) return WindowsVersion.Win98;
				return WindowsVersion.WinMe;
			}
			if (os.Platform == PlatformID.Win32NT)
			{
				if (v.Major <= 4) return WindowsVersion.WinNT4;
				if (v.Major == 5 && v.Minor == 0) return WindowsVersion.Win2000;
				if (v.Major == 5 && v.Minor == 1) return WindowsVersion.WinXP;
				if (v.Major == 5) return WindowsVersion.Win2003;
				if (v.Major == 6 && v.Minor == 0) return WindowsVersion.WinVista;
				return WindowsVersion.Win7OrLater;
			}
			return WindowsVersion.Unknown;
		}

		/// <summary>
		/// True when the running program (the entry assembly of this application domain) was built
		/// as a console program (PE subsystem 3), so errors go to standard error rather than to a
		/// dialog.
		/// </summary>
		public static bool IsConsole()
		{
			try
			{
				Assembly entry = Assembly.GetEntryAssembly();
				using (BinaryReader reader = new BinaryReader(File.OpenRead(entry != null ? entry.Location : GetModuleName())))
				{
					reader.BaseStream.Position = 0x3C;
					int peHeader = reader.ReadInt32();
					// Signature (4 bytes) and file header (20 bytes), then Subsystem at offset 68
					// of the optional header.
					reader.BaseStream.Position = peHeader + 4 + 20 + 68;
					return reader.ReadUInt16() == 3;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Collects garbage and, on Windows NT, hands the process's unused pages back.
		/// </summary>
		public static void MinimizeProcessWorkingSetSize()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			if (IsWinNTOrBetter())
			{
				SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
			}
		}

		/// <summary>
		/// Before Vista there is no elevation, which counts as the default type.
		/// </summary>
		public static TOKEN_ELEVATION_TYPE GetElevationType()
		{
			if (!IsVistaOrBetter())
			{
				return TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault;
			}

			int elevationType;
			int returnLength;
			if (!GetTokenInformation(WindowsIdentity.GetCurrent().Token, TokenElevationTypeInformationClass, out elevationType, sizeof(int), out returnLength))
			{
				return TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault;
			}
			return (TOKEN_ELEVATION_TYPE)elevationType;
		}
	}
}
