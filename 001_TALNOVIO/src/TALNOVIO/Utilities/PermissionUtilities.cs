using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace TALNOVIO.Utilities
{
	public static class PermissionUtilities
	{
		/// <summary>
		/// The helper program beside the launcher that changes folder permissions.
		/// </summary>
		public const string ModifyPermissionsFilename = "ModifyPermissions.exe";

		/// <summary>
		/// Runs "ModifyPermissions grant dir..." from the program folder, elevated on Vista and
		/// later, and waits for it. True when it exits with 0; false when it fails, cannot be
		/// started or the user refuses the elevation.
		/// </summary>
		public static bool GrantPermissionsToDirectories(string[] directories)
		{
			StringBuilder arguments = new StringBuilder("grant");
			foreach (string directory in directories)
			{
				arguments.Append(" \"").Append(directory.TrimEnd('\\')).Append('"');
			}

			ProcessStartInfo info = new ProcessStartInfo(
				Path.Combine(SystemUtilities.GetOriginalAppDirectory(), ModifyPermissionsFilename), arguments.ToString());
			info.WindowStyle = ProcessWindowStyle.Hidden;
			if (SystemUtilities.IsVistaOrBetter())
			{
				info.UseShellExecute = true;
				info.Verb = "runas";
			}
			else
			{
				info.UseShellExecute = false;
				info.CreateNoWindow = true;
			}

			try
			{
				using (Process process = Process.Start(info))
				{
					process.WaitForExit();
					return process.ExitCode == 0;
				}
			}
			catch (Win32Exception e)
			{
				TALNOVIO.Logging.Logger.LogAndSwallowException("Could not run " + ModifyPermissionsFilename + ".", e);
				return false;
			}
		}
	}
}
