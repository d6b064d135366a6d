using System;

namespace TALNOVIO.Patcher.PatchUtilities
{
	/// <summary>
	/// Classifies the file type of a Patch.
	/// </summary>
	public enum PatchType
	{
		/// <summary>
		/// The patch file is a PE (Portable Executable), such as an .exe file, that when run, makes
		/// updates to the system. Such patches are called Self-Executable.
		/// </summary>
		SelfExecutable,

		/// <summary>
		/// The patch file is a raw data file, such as a text file. The Patcher Object will use these
		/// patch files to make updates to the files specified the patch file.
		/// </summary>
		Raw
	}
}
