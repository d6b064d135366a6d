using System.Diagnostics;

namespace TALNOVIO.Utilities
{
	public static class WebUtilities
	{
		/// <summary>
		/// Hands the address to the shell, which opens the user's default browser.
		/// </summary>
		public static void OpenUrlInDefaultBrowser(string url)
		{
			ProcessStartInfo info = new ProcessStartInfo(url);
			info.UseShellExecute = true;
			Process.Start(info);
		}
	}
}
