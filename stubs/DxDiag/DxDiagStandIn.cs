// Stand-in for the DirectX diagnostics COM server and its interop (a Windows component reached over COM, which
// Mono on Linux can't reach): only the members the crash reporter's DxDiagLoader calls, written from its calls.
// Same names as the interop in 003_BranoNia/src/DxDiagInterop.cs (built on Windows instead of this). The provider
// fills its containers from this machine: OS, processor, memory and screens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace BranoNia
{
	public enum RpcAuthnLevel { Connect = 2 }
	public enum RpcImpLevel { Impersonate = 3 }
	public enum EoAuthnCap { None = 0 }

	[StructLayout(LayoutKind.Sequential)]
	public struct DXDIAG_INIT_PARAMS
	{
		public uint dwSize;
		public uint dwDxDiagHeaderVersion;
		public uint bAllowWHQLChecks;
		public uint pReserved;
	}

	/// <summary>Methods return HRESULTs; zero is success.</summary>
	public interface IDxDiagProvider
	{
		IntPtr Initialize(ref DXDIAG_INIT_PARAMS pParams);
		IntPtr GetRootContainer(out object ppInstance);
	}

	/// <summary>Names go in and out through caller-made character buffers, ended by NUL as COM would.</summary>
	public interface IDxDiagContainer
	{
		IntPtr GetNumberOfChildContainers(out uint pdwCount);
		IntPtr EnumChildContainerNames(uint dwIndex, string pwszContainer, uint cchContainer);
		IntPtr GetChildContainer(string pwszContainer, out object ppInstance);
		IntPtr GetNumberOfProps(out uint pdwCount);
		IntPtr EnumPropNames(uint dwIndex, string pwszPropName, uint cchPropName);
		IntPtr GetProp(string pwszPropName, out object pvarProp);
	}

	public static class UnsafeNativeMethods
	{
		private static bool s_securitySet;

		/// <summary>There is no COM security here; like the real call it succeeds once per process and
		/// answers RPC_E_TOO_LATE after that.</summary>
		public static int CoInitializeSecurity(IntPtr pSecDesc, int cAuthSvc, IntPtr asAuthSvc, IntPtr pReserved1,
			RpcAuthnLevel dwAuthnLevel, RpcImpLevel dwImpLevel, IntPtr pAuthList, EoAuthnCap dwCapabilities, IntPtr pReserved3)
		{
			if (s_securitySet)
				return unchecked((int)0x80010119);
			s_securitySet = true;
			return 0;
		}
	}

	public class DxDiagProvider : IDxDiagProvider
	{
		private DxDiagContainer m_root;

		public IntPtr Initialize(ref DXDIAG_INIT_PARAMS pParams)
		{
			// Only dwSize is checked here, and dwDxDiagHeaderVersion and bAllowWHQLChecks are
			// ignored; the DirectX server expects the header version to match its SDK and uses
			// bAllowWHQLChecks to decide whether to look up driver signing.
			if (pParams.dwSize != Marshal.SizeOf(typeof(DXDIAG_INIT_PARAMS)))
				return DxDiagContainer.E_INVALIDARG;

			m_root = new DxDiagContainer();
			// The root gets only these two child containers, so any other container name makes
			// GetChildContainer answer E_INVALIDARG; the DirectX diagnostics server's root also
			// holds containers such as sound, input, system files and logical disks.
			m_root.Children.Add(new KeyValuePair<string, DxDiagContainer>("DxDiag_SystemInfo", SystemInfo()));
			DxDiagContainer displays = new DxDiagContainer();
			System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
			for (int i = 0; i < screens.Length; i++)
			{
				DxDiagContainer display = new DxDiagContainer();
				display.Add("szDeviceName", screens[i].DeviceName);
				display.Add("dwWidth", (uint)screens[i].Bounds.Width);
				display.Add("dwHeight", (uint)screens[i].Bounds.Height);
				display.Add("dwBpp", (uint)screens[i].BitsPerPixel);
				displays.Children.Add(new KeyValuePair<string, DxDiagContainer>(i.ToString(), display));
			}
			m_root.Children.Add(new KeyValuePair<string, DxDiagContainer>("DxDiag_DisplayDevices", displays));
			return IntPtr.Zero;
		}

		public IntPtr GetRootContainer(out object ppInstance)
		{
			ppInstance = m_root;
			return m_root == null ? (IntPtr)unchecked((int)0x800401F0) : IntPtr.Zero; // CO_E_NOTINITIALIZED
		}

		private static DxDiagContainer SystemInfo()
		{
			OperatingSystem os = Environment.OSVersion;
			DxDiagContainer info = new DxDiagContainer();
			info.Add("szOSEnglish", ReadValue("/etc/os-release", "PRETTY_NAME", '=') ?? os.VersionString);
			info.Add("szOSVersion", os.VersionString);
			info.Add("dwOSMajorVersion", (uint)os.Version.Major);
			info.Add("dwOSMinorVersion", (uint)os.Version.Minor);
			info.Add("dwOSBuildNumber", (uint)Math.Max(0, os.Version.Build));
			info.Add("szMachineNameEnglish", Environment.MachineName);
			info.Add("szLanguagesEnglish", CultureInfo.CurrentCulture.EnglishName);
			info.Add("szProcessorEnglish", (ReadValue("/proc/cpuinfo", "model name", ':') ?? "unknown") + " (" + Environment.ProcessorCount + " CPUs)");
			string total = ReadValue("/proc/meminfo", "MemTotal", ':');
			string available = ReadValue("/proc/meminfo", "MemAvailable", ':');
			if (total != null)
				info.Add("ullPhysicalMemory", ulong.Parse(total.Split(' ')[0]) * 1024);
			if (available != null)
				info.Add("ullAvailPhysicalMemory", ulong.Parse(available.Split(' ')[0]) * 1024);
			info.Add("szRuntimeVersion", Environment.Version.ToString());
			return info;
		}

		/// <summary>The value of the first "key SEP value" line of a system file, unquoted; null if absent.</summary>
		private static string ReadValue(string file, string key, char separator)
		{
			if (!File.Exists(file))
				return null;
			foreach (string line in File.ReadAllLines(file))
			{
				int at = line.IndexOf(separator);
				if (at > 0 && line.Substring(0, at).Trim() == key)
					return line.Substring(at + 1).Trim().Trim('"');
			}
			return null;
		}
	}

	internal class DxDiagContainer : IDxDiagContainer
	{
		internal static readonly IntPtr E_INVALIDARG = (IntPtr)unchecked((int)0x80070057);
		private static readonly IntPtr E_INSUFFICIENT_BUFFER = (IntPtr)unchecked((int)0x8007007A);

		internal readonly List<KeyValuePair<string, object>> Props = new List<KeyValuePair<string, object>>();
		internal readonly List<KeyValuePair<string, DxDiagContainer>> Children = new List<KeyValuePair<string, DxDiagContainer>>();

		internal void Add(string name, object value)
		{
			Props.Add(new KeyValuePair<string, object>(name, value));
		}

		public IntPtr GetNumberOfChildContainers(out uint pdwCount)
		{
			pdwCount = (uint)Children.Count;
			return IntPtr.Zero;
		}

		public IntPtr EnumChildContainerNames(uint dwIndex, string pwszContainer, uint cchContainer)
		{
			return dwIndex < Children.Count ? Write(Children[(int)dwIndex].Key, pwszContainer, cchContainer) : E_INVALIDARG;
		}

		public IntPtr GetChildContainer(string pwszContainer, out object ppInstance)
		{
			string name = Read(pwszContainer);
			int i = Children.FindIndex(c => c.Key == name);
			ppInstance = i < 0 ? null : Children[i].Value;
			return i < 0 ? E_INVALIDARG : IntPtr.Zero;
		}

		public IntPtr GetNumberOfProps(out uint pdwCount)
		{
			pdwCount = (uint)Props.Count;
			return IntPtr.Zero;
		}

		public IntPtr EnumPropNames(uint dwIndex, string pwszPropName, uint cchPropName)
		{
			return dwIndex < Props.Count ? Write(Props[(int)dwIndex].Key, pwszPropName, cchPropName) : E_INVALIDARG;
		}

		public IntPtr GetProp(string pwszPropName, out object pvarProp)
		{
			string name = Read(pwszPropName);
			int i = Props.FindIndex(p => p.Key == name);
			pvarProp = i < 0 ? null : Props[i].Value;
			return i < 0 ? E_INVALIDARG : IntPtr.Zero;
		}

		/// <summary>Writes name and a NUL into the caller's buffer, as the native server fills it.</summary>
		private static unsafe IntPtr Write(string name, string buffer, uint cch)
		{
			if (name.Length + 1 > cch || name.Length + 1 > buffer.Length)
				return E_INSUFFICIENT_BUFFER;
			fixed (char* p = buffer)
			{
				for (int i = 0; i < name.Length; i++)
					p[i] = name[i];
				p[name.Length] = '\0';
			}
			return IntPtr.Zero;
		}

		private static string Read(string buffer)
		{
			int end = buffer.IndexOf('\0');
			return end < 0 ? buffer : buffer.Substring(0, end);
		}
	}
}
