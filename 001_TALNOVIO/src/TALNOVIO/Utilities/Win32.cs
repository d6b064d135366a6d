using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Windows API declarations. Where the system has no kernel32 (Mono off Windows), CopyFileEx
	/// copies through managed streams with the same progress callbacks, and the user32 window
	/// calls return their failure values; NtQuerySystemInformation reads the processor count and
	/// /proc/stat; CreateFile and MoveFileEx throw and their callers' own handling applies.
	/// </summary>
	[CLSCompliant(false)]
	public static class Win32
	{
		#region CopyFileEx

		/// <summary>
		/// These are the Windows CopyProgressRoutine return codes, and ManagedCopyFileEx honours
		/// all four.
		/// </summary>
		public enum CopyProgressResult : uint
		{
			PROGRESS_CONTINUE = 0,
			PROGRESS_CANCEL = 1,
			PROGRESS_STOP = 2,
			PROGRESS_QUIET = 3
		}

		public enum CopyProgressCallbackReason : uint
		{
			/// <summary>
			/// The managed copy passes STREAM_SWITCH on its first call and CHUNK_FINISHED on every
			/// later one.
			/// </summary>
			CALLBACK_CHUNK_FINISHED = 0x00000000,
			CALLBACK_STREAM_SWITCH = 0x00000001
		}

		[Flags]
		public enum CopyFileFlags : uint
		{
			COPY_FILE_FAIL_IF_EXISTS = 0x00000001,
			COPY_FILE_RESTARTABLE = 0x00000002,
			COPY_FILE_OPEN_SOURCE_FOR_WRITE = 0x00000004,
			COPY_FILE_ALLOW_DECRYPTED_DESTINATION = 0x00000008
		}

		public delegate CopyProgressResult CopyProgressRoutine(
			long TotalFileSize,
			long TotalBytesTransferred,
			long StreamSize,
			long StreamBytesTransferred,
			uint dwStreamNumber,
			CopyProgressCallbackReason dwCallbackReason,
			IntPtr hSourceFile,
			IntPtr hDestinationFile,
			IntPtr lpData);

		/// <summary>
		/// This is kept private so callers go through CopyFileEx and get the fallback.
		/// Marshal.GetLastWin32Error is meaningful only after this native path, because the managed
		/// copy sets no last error.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CopyFileEx", CharSet = CharSet.Auto, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		static extern bool NativeCopyFileEx(string lpExistingFileName, string lpNewFileName,
			CopyProgressRoutine lpProgressRoutine, IntPtr lpData, ref bool pbCancel, CopyFileFlags dwCopyFlags);

		public static bool CopyFileEx(string lpExistingFileName, string lpNewFileName,
			CopyProgressRoutine lpProgressRoutine, IntPtr lpData, ref bool pbCancel, CopyFileFlags dwCopyFlags)
		{
			// Only a missing library or entry point falls back to the managed copy. A native copy
			// that fails returns false and is not retried.
			try
			{
				return NativeCopyFileEx(lpExistingFileName, lpNewFileName, lpProgressRoutine, lpData, ref pbCancel, dwCopyFlags);
			}
			catch (DllNotFoundException)
			{
			}
			catch (EntryPointNotFoundException)
			{
			}
			return ManagedCopyFileEx(lpExistingFileName, lpNewFileName, lpProgressRoutine, lpData, ref pbCancel, dwCopyFlags);
		}

		/// <summary>
		/// Stand-in for CopyFileEx: copies in 64 KiB chunks, calling the routine once at the start
		/// of the stream and after each chunk. PROGRESS_CANCEL and pbCancel delete the partial
		/// copy, PROGRESS_STOP leaves it; both return false. The last write time is copied too.
		/// </summary>
		static bool ManagedCopyFileEx(string source, string dest, CopyProgressRoutine progress, IntPtr data, ref bool cancel, CopyFileFlags flags)
		{
			// The check runs before either stream opens, so an existing target is left untouched.
			if ((flags & CopyFileFlags.COPY_FILE_FAIL_IF_EXISTS) != 0 && File.Exists(dest))
			{
				return false;
			}

			// This is set only on cancel. An I/O exception or PROGRESS_STOP leaves the partial
			// file in place.
			bool deletePartialCopy = false;
			try
			{
				using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (FileStream output = new FileStream(dest, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					long total = input.Length;
					long transferred = 0;
					// A 150 KiB file is read as 64 + 64 + 22 KiB, with four routine calls at 0,
					// 64, 128 and 150 KiB. An empty file gets one call at 0 of 0.
					byte[] buffer = new byte[64 * 1024];
					CopyProgressCallbackReason reason = CopyProgressCallbackReason.CALLBACK_STREAM_SWITCH;
					while (true)
					{
						if (progress != null)
						{
							// The stream number is always 1, and both file handles are
							// IntPtr.Zero.
							CopyProgressResult result = progress(total, transferred, total, transferred, 1, reason, IntPtr.Zero, IntPtr.Zero, data);
							if (result == CopyProgressResult.PROGRESS_CANCEL)
							{
								deletePartialCopy = true;
								return false;
							}
							if (result == CopyProgressResult.PROGRESS_STOP)
							{
								return false;
							}
							if (result == CopyProgressResult.PROGRESS_QUIET)
							{
								// After QUIET the copy goes on, but the routine is never called
								// again.
								progress = null;
							}
						}
						// pbCancel is read before each chunk, so a flag set from another thread
						// stops the copy at the next chunk boundary.
						if (cancel)
						{
							deletePartialCopy = true;
							return false;
						}

						int read = input.Read(buffer, 0, buffer.Length);
						if (read <= 0)
						{
							break;
						}
						output.Write(buffer, 0, read);
						transferred += read;
						reason = CopyProgressCallbackReason.CALLBACK_CHUNK_FINISHED;
					}
				}
				// This runs after both streams are disposed, so closing the output cannot
				// overwrite the copied time.
				File.SetLastWriteTimeUtc(dest, File.GetLastWriteTimeUtc(source));
				return true;
			}
			finally
			{
				if (deletePartialCopy)
				{
					// The finally block runs after the using blocks have closed the output, so the
					// file is no longer open when it is deleted.
					File.Delete(dest);
				}
			}
		}

		#endregion

		#region CreateFile

		[Flags]
		public enum EFileAccess : uint
		{
			GenericRead = 0x80000000,
			GenericWrite = 0x40000000,
			GenericExecute = 0x20000000,
			GenericAll = 0x10000000
		}

		[Flags]
		public enum EFileShare : uint
		{
			None = 0x00000000,
			Read = 0x00000001,
			Write = 0x00000002,
			Delete = 0x00000004
		}

		public enum ECreationDisposition : uint
		{
			New = 1,
			CreateAlways = 2,
			OpenExisting = 3,
			OpenAlways = 4,
			TruncateExisting = 5
		}

		[Flags]
		public enum EFileAttributes : uint
		{
			Readonly = 0x00000001,
			Hidden = 0x00000002,
			System = 0x00000004,
			Directory = 0x00000010,
			Archive = 0x00000020,
			Device = 0x00000040,
			Normal = 0x00000080,
			Temporary = 0x00000100,
			SparseFile = 0x00000200,
			ReparsePoint = 0x00000400,
			Compressed = 0x00000800,
			Offline = 0x00001000,
			NotContentIndexed = 0x00002000,
			Encrypted = 0x00004000,
			Write_Through = 0x80000000,
			Overlapped = 0x40000000,
			NoBuffering = 0x20000000,
			RandomAccess = 0x10000000,
			SequentialScan = 0x08000000,
			DeleteOnClose = 0x04000000,
			BackupSemantics = 0x02000000,
			PosixSemantics = 0x01000000,
			OpenReparsePoint = 0x00200000,
			OpenNoRecall = 0x00100000,
			FirstPipeInstance = 0x00080000
		}

		/// <summary>
		/// This call has no fallback, so off Windows it throws DllNotFoundException to the caller.
		/// The returned handle must be checked with IsInvalid.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern SafeFileHandle CreateFile(string lpFileName, EFileAccess dwDesiredAccess, EFileShare dwShareMode,
			IntPtr lpSecurityAttributes, ECreationDisposition dwCreationDisposition, EFileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile);

		#endregion

		#region MoveFileEx

		[Flags]
		public enum MoveFileFlags : uint
		{
			MOVEFILE_REPLACE_EXISTING = 0x00000001,
			MOVEFILE_COPY_ALLOWED = 0x00000002,
			MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
			MOVEFILE_WRITE_THROUGH = 0x00000008
		}

		/// <summary>
		/// Like CreateFile, this has no managed fallback.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

		#endregion

		#region Windows

		/// <summary>
		/// The layout must match the Win32 RECT: four 32-bit ints in this order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		static extern int NativeSetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "IsIconic")]
		static extern int NativeIsIconic(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		static extern int NativeShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
		static extern IntPtr NativeFindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll", EntryPoint = "FindWindowEx", CharSet = CharSet.Auto)]
		static extern IntPtr NativeFindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		[DllImport("user32.dll", EntryPoint = "GetWindowRect")]
		[return: MarshalAs(UnmanagedType.Bool)]
		static extern bool NativeGetWindowRect(IntPtr hWnd, ref RECT lpRect);

		// Without user32 (Mono off Windows) the window calls below give the API's own failure
		// value: 0, no window found, or false with the rectangle left as it was.

		public static int SetForegroundWindow(IntPtr hWnd)
		{
			try { return NativeSetForegroundWindow(hWnd); }
			catch (DllNotFoundException) { return 0; }
			catch (EntryPointNotFoundException) { return 0; }
		}

		public static int IsIconic(IntPtr hWnd)
		{
			// A nonzero result means the window is minimized. The fallback's 0 therefore reads as
			// "not minimized".
			try { return NativeIsIconic(hWnd); }
			catch (DllNotFoundException) { return 0; }
			catch (EntryPointNotFoundException) { return 0; }
		}

		public static int ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			try { return NativeShowWindow(hWnd, nCmdShow); }
			catch (DllNotFoundException) { return 0; }
			catch (EntryPointNotFoundException) { return 0; }
		}

		public static IntPtr FindWindow(string lpClassName, string lpWindowName)
		{
			try { return NativeFindWindow(lpClassName, lpWindowName); }
			catch (DllNotFoundException) { return IntPtr.Zero; }
			catch (EntryPointNotFoundException) { return IntPtr.Zero; }
		}

		public static IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow)
		{
			try { return NativeFindWindowEx(hwndParent, hwndChildAfter, lpszClass, lpszWindow); }
			catch (DllNotFoundException) { return IntPtr.Zero; }
			catch (EntryPointNotFoundException) { return IntPtr.Zero; }
		}

		public static bool GetWindowRect(IntPtr hWnd, ref RECT lpRect)
		{
			try { return NativeGetWindowRect(hWnd, ref lpRect); }
			catch (DllNotFoundException) { return false; }
			catch (EntryPointNotFoundException) { return false; }
		}

		#endregion

		#region NtQuerySystemInformation

		public const int SystemBasicInformation = 0;
		public const int SystemProcessorPerformanceInformation = 8;

		/// <summary>
		/// Field order and size must match the native structure. The IntPtr fields follow process
		/// bitness.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class SYSTEM_BASIC_INFORMATION
		{
			public uint Reserved;
			public uint TimerResolution;
			public uint PageSize;
			public uint NumberOfPhysicalPages;
			public uint LowestPhysicalPageNumber;
			public uint HighestPhysicalPageNumber;
			public uint AllocationGranularity;
			public IntPtr MinimumUserModeAddress;
			public IntPtr MaximumUserModeAddress;
			public IntPtr ActiveProcessorsAffinityMask;
			/// <summary>
			/// This is a byte, so the cast below wraps a processor count above 255.
			/// </summary>
			public byte NumberOfProcessors;
		}

		[StructLayout(LayoutKind.Sequential)]
		public class SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION
		{
			public long IdleTime;
			public long KernelTime;
			public long UserTime;
			public long DpcTime;
			public long InterruptTime;
			public uint InterruptCount;
		}

		[DllImport("ntdll.dll", EntryPoint = "NtQuerySystemInformation")]
		static extern int NativeNtQuerySystemInformation(int SystemInformationClass, IntPtr SystemInformation, int SystemInformationLength, out int ReturnLength);

		/// <summary>
		/// The return value is an NTSTATUS, where 0 means success.
		/// </summary>
		public static int NtQuerySystemInformation(int SystemInformationClass, IntPtr SystemInformation, int SystemInformationLength, out int ReturnLength)
		{
			try
			{
				return NativeNtQuerySystemInformation(SystemInformationClass, SystemInformation, SystemInformationLength, out ReturnLength);
			}
			catch (DllNotFoundException)
			{
			}
			catch (EntryPointNotFoundException)
			{
			}
			return ProcNtQuerySystemInformation(SystemInformationClass, SystemInformation, SystemInformationLength, out ReturnLength);
		}

		/// <summary>
		/// Stand-in for NtQuerySystemInformation where there is no ntdll: the two classes read
		/// here come from the processor count and /proc/stat (idle ticks of 1/100 s each, given in
		/// 100 ns units like Windows). Returns STATUS_NOT_IMPLEMENTED (0xC0000002) otherwise.
		/// </summary>
		static int ProcNtQuerySystemInformation(int infoClass, IntPtr buffer, int length, out int returnLength)
		{
			returnLength = 0;
			if (infoClass == SystemBasicInformation)
			{
				SYSTEM_BASIC_INFORMATION info = new SYSTEM_BASIC_INFORMATION();
				// Every other field is left at zero.
				info.NumberOfProcessors = (byte)Environment.ProcessorCount;
				// The full structure is written without checking length, so the caller's buffer
				// must hold at least SizeOf bytes. fDeleteOld is false because the buffer holds no
				// earlier structure to free.
				Marshal.StructureToPtr(info, buffer, false);
				returnLength = Marshal.SizeOf(typeof(SYSTEM_BASIC_INFORMATION));
				return 0;
			}
			if (infoClass == SystemProcessorPerformanceInformation && File.Exists("/proc/stat"))
			{
				int size = Marshal.SizeOf(typeof(SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION));
				foreach (string line in File.ReadAllLines("/proc/stat"))
				{
					// "cpuN user nice system idle ..."; the "cpu " total line is skipped.
					string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					// Each record is written only while it fits. Once the buffer is full, later
					// cpu lines are read but skipped rather than overflowing it.
					if (fields.Length < 5 || !fields[0].StartsWith("cpu") || fields[0] == "cpu" || returnLength + size > length)
						continue;
					SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION info = new SYSTEM_PROCESSOR_PERFORMANCE_INFORMATION();
					// One tick is 1/100 s, which is 100,000 units of 100 ns. For example, 250 idle
					// ticks give 25,000,000, or 2.5 s.
					info.IdleTime = long.Parse(fields[4]) * 100000;
					info.UserTime = long.Parse(fields[1]) * 100000;
					// KernelTime includes idle time, as it does on Windows. The nice field,
					// fields[2], is not counted anywhere.
					info.KernelTime = long.Parse(fields[3]) * 100000 + info.IdleTime;
					Marshal.StructureToPtr(info, new IntPtr(buffer.ToInt64() + returnLength), false);
					returnLength += size;
				}
				// Success is returned even when no cpu line was written, and returnLength is then
				// 0.
				return 0;
			}
			// unchecked is needed because 0xC0000002 exceeds int.MaxValue.
			return unchecked((int)0xC0000002);
		}

		#endregion
	}
}
