// Stand-in for the Windows Script Host object model (WScript.Shell, a Windows COM service that no
// package registry serves): only the members this project calls, written from its callers
// (L/GameItems/InstallUtilities.cs). There is no Windows shell here to write a binary .lnk, so Save
// writes the shortcut's fields as plain "Name=Value" lines under an "[IWshShortcut]" header.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
	public interface WshShell
	{
		/// <summary>
		/// Returns a shortcut object for the given file name; nothing is written until Save.
		/// </summary>
		object CreateShortcut(string pathLink);
	}

	public class WshShellClass : WshShell
	{
		public object CreateShortcut(string pathLink)
		{
			return new WshShortcut(pathLink);
		}
	}

	public interface IWshShortcut
	{
		string TargetPath { get; set; }
		string Arguments { get; set; }
		string IconLocation { get; set; }
		string Description { get; set; }
		string WorkingDirectory { get; set; }
		void Save();
	}

	internal class WshShortcut : IWshShortcut
	{
		private readonly string m_fullName;

		public WshShortcut(string fullName)
		{
			m_fullName = fullName;
		}

		public string TargetPath { get; set; }
		public string Arguments { get; set; }
		public string IconLocation { get; set; }
		public string Description { get; set; }
		public string WorkingDirectory { get; set; }

		/// <summary>
		/// Writes (or overwrites) the shortcut file; the folder must exist, as with the real shell.
		/// </summary>
		public void Save()
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("[IWshShortcut]");
			text.AppendLine("TargetPath=" + TargetPath);
			text.AppendLine("Arguments=" + Arguments);
			text.AppendLine("IconLocation=" + IconLocation);
			text.AppendLine("Description=" + Description);
			text.AppendLine("WorkingDirectory=" + WorkingDirectory);
			File.WriteAllText(m_fullName, text.ToString());
		}
	}
}
