using System;
using System.ComponentModel;
using System.Diagnostics;

namespace TALNOVIO.Utilities
{
	public static class WebUtilities
	{
		/// <summary>
		/// Hands the address to the shell, which opens the user's default browser. Where the shell
		/// opens no addresses (Mono off Windows), the desktop's opener, xdg-open, is asked instead.
		/// </summary>
		public static void OpenUrlInDefaultBrowser(string url)
		{
			ProcessStartInfo info = new ProcessStartInfo(url);
			info.UseShellExecute = true;
			try
			{
				Process.Start(info);
			}
			catch (Win32Exception)
			{
				if (Environment.OSVersion.Platform != PlatformID.Unix)
				{
					throw;
				}
				ProcessStartInfo opener = new ProcessStartInfo("xdg-open", "\"" + url + "\"");
				opener.UseShellExecute = false;
				Process.Start(opener);
			}
		}
	}
}
