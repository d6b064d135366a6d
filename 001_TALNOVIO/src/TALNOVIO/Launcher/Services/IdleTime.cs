/*
 * Measures how many milliseconds the user has been idle, choosing a method by platform. On Windows
 * 95/98, GetIdleTime polls the cursor position and keyboard through CheckForInput and keeps the
 * tick count of the last input it saw in the static m_prevTickCount. On other systems it asks
 * GetLastInputInfo. When user32 or that export is absent, it falls back to the X11 screen saver
 * extension, opening the display once and caching it in s_display. IdleTimeArgs carries an idle
 * flag and a duration for event consumers. All of this static state is shared by every caller in
 * the process.
 */
using System;
using System.Runtime.InteropServices;
using TALNOVIO.Utilities;


namespace TALNOVIO.Launcher.Services
{
	/// <summary>
	/// Read-only event payload: both values are set once by the constructor and exposed only
	/// through getters.
	/// </summary>
	public class IdleTimeArgs : EventArgs
	{
		private uint m_timeIdleInMilliseconds;
		private bool m_isUserIdle;

		public uint TimeIdleInMilliseconds
		{
			get { return m_timeIdleInMilliseconds; }
		}

		public bool IsUserIdle
		{
			get { return m_isUserIdle; }
		}

		/// <summary>
		/// The idle flag comes first and the duration in milliseconds second, so swapped arguments
		/// still compile only if the types line up.
		/// </summary>
		public IdleTimeArgs(bool isUserIdle, uint timeIdle)
		{
			this.m_isUserIdle = isUserIdle;
			this.m_timeIdleInMilliseconds = timeIdle;
		}
	}//~IdleTimeArgs


	public class IdleTime
	{
		[DllImport("user32.dll")]
		private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

		[DllImport("kernel32.dll")]
		private static extern uint GetLastError();

		[DllImport("user32.dll")]
		private static extern bool GetCursorPos(ref POINT mp);

		[DllImport("user32.dll")]
		private static extern short GetAsyncKeyState(int vKey);

		/// <summary>
		/// Last cursor position sampled by CheckForInput; the static constructor sets it to
		/// (-1,-1), which means no sample has been taken yet.
		/// </summary>
		private static POINT m_prevPos;
		/// <summary>
		/// Tick count of the most recent input detected on the Windows 95/98 path, where 0 means
		/// polling has not started yet.
		/// </summary>
		protected static uint m_prevTickCount;

		static IdleTime()
		{
			m_prevPos.X = -1;
			m_prevPos.Y = -1;
		}

		/// <summary>
		/// Returns true when input happened since the previous call. The first call only records
		/// the cursor and reports true. Later calls report true if the cursor moved; otherwise they
		/// scan key codes. For example, a cursor at (10,20) on two calls in a row with no key
		/// pressed returns false.
		/// </summary>
		protected static bool CheckForInput()
		{
			bool found = false;

			if((m_prevPos.X == -1 && m_prevPos.Y == -1)) 
			{
				POINT p = new POINT();
				GetCursorPos(ref p);
				m_prevPos = p;
				found = true;
			}
			else
			{
				POINT p = new POINT();
				GetCursorPos(ref p);
				if(p.X != m_prevPos.X || p.Y != m_prevPos.Y)
				{
					m_prevPos = p;
					found = true;
				}

				if(false == found)
				{
					//check keyboard;
					for(int i = 0x20; i < 0x7e; ++i)
					{
						short keyState = GetAsyncKeyState(i);
						// A negative value means the key is down now (high bit set), and a
						// positive value means it was pressed since the last query; either one
						// counts as input.
						if(keyState < 0 || keyState > 0)
						{//key was pressed
							found = true;
							break;
						}
					}//~for
				}//~if
			}
			
			return found;
		}

		public static uint GetIdleTime()
		{
			// Windows 95/98 lack GetLastInputInfo, so idle time there is derived from polling
			// instead.
			SystemUtilities.WindowsVersion windowsVer = SystemUtilities.GetFriendlyWindowsVersion();
			if((SystemUtilities.WindowsVersion.Win98 == windowsVer) || 
				(SystemUtilities.WindowsVersion.Win95 == windowsVer))
			{
				// The first call seeds the baseline and reports zero idle time.
				if(0 == m_prevTickCount)
				{
					m_prevTickCount = unchecked((uint)Environment.TickCount);
					return (0);
				}
				if(CheckForInput())
				{
					m_prevTickCount = unchecked((uint)Environment.TickCount);
				}
				// Unsigned subtraction wraps across tick-count rollover, so a previous count of
				// 4,294,967,000 and a current count of 296 give 592.
				return(unchecked((uint)Environment.TickCount) - m_prevTickCount);
			}

			//all newer versions of windows support GetLastInputInfo
			LASTINPUTINFO lii = new LASTINPUTINFO();
			// GetLastInputInfo requires cbSize to hold the structure size before the call.
			lii.cbSize = Convert.ToUInt32(Marshal.SizeOf(lii));
			try
			{
				GetLastInputInfo(ref lii);
			}
			catch (DllNotFoundException)
			{
				// A missing library or missing export sends the call to the X11 path, and any
				// exception thrown there propagates to the caller.
				return GetX11IdleTime();
			}
			catch (EntryPointNotFoundException)
			{
				return GetX11IdleTime();
			}
			// dwTime is the tick count of the last input, so a current count of 50,000 and a
			// dwTime of 47,500 give 2,500 ms idle.
			return ((uint)Environment.TickCount - lii.dwTime);
		}

		#region Stand-in for GetLastInputInfo where there is no user32 (X11: the screen saver extension)

		/// <summary>
		/// Sequential layout keeps field order for marshalling, and UIntPtr matches the platform
		/// width of the native unsigned long fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct XScreenSaverInfo
		{
			public IntPtr window;
			public int state;
			public int kind;
			public UIntPtr tilOrSince;
			public UIntPtr idle;
			public UIntPtr eventMask;
		}

		[DllImport("libX11.so.6")]
		private static extern IntPtr XOpenDisplay(IntPtr displayName);

		[DllImport("libX11.so.6")]
		private static extern IntPtr XDefaultRootWindow(IntPtr display);

		[DllImport("libXss.so.1")]
		private static extern int XScreenSaverQueryInfo(IntPtr display, IntPtr drawable, ref XScreenSaverInfo info);

		/// <summary>
		/// Opened on the first X11 query and kept for every later call.
		/// </summary>
		private static IntPtr s_display;

		/// <summary>
		/// Milliseconds since the last keyboard or mouse input the X server saw; throws where
		/// there is no display or no screen saver extension.
		/// </summary>
		private static uint GetX11IdleTime()
		{
			if (s_display == IntPtr.Zero)
			{
				s_display = XOpenDisplay(IntPtr.Zero);
				if (s_display == IntPtr.Zero)
				{
					throw new InvalidOperationException("No X display to read the idle time from.");
				}
			}
			XScreenSaverInfo info = new XScreenSaverInfo();
			// The idle time is queried for the root window, and a zero return means the server
			// lacks the extension.
			if (XScreenSaverQueryInfo(s_display, XDefaultRootWindow(s_display), ref info) == 0)
			{
				throw new InvalidOperationException("The X server has no screen saver extension.");
			}
			// idle is in milliseconds and is truncated to 32 bits.
			return (uint)info.idle.ToUInt64();
		}

		#endregion

		/// <summary>
		/// Returns the raw tick count of the last input rather than a duration. It throws with the
		/// Win32 error code as its message and has no X11 path.
		/// </summary>
		public static long GetLastInputTime()
		{
			LASTINPUTINFO lii = new LASTINPUTINFO();
			lii.cbSize = Convert.ToUInt32(Marshal.SizeOf(lii));
			if(!GetLastInputInfo(ref lii))
			{
				throw new Exception(GetLastError().ToString());
			}
			return(lii.dwTime);
		}

	}//~IdleTime
}
