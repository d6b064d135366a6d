/*
 * Checks a local patch file and classifies it by extension: ".ncpatch" and ".rar" become Raw, and
 * ".exe" becomes SelfExecutable. For executables, the file's version resource also selects an
 * executable generation. A missing file, or any other extension, raises a UserFriendlyException.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Xml.Serialization;

using TALNOVIO.Patcher.Resources;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;


namespace TALNOVIO.Patcher.PatchUtilities
{
	public class PatchInfo
	{
		private PatchType m_type;
		public PatchType Type
		{
			get { return m_type; }
		}

		private PatchExeVersion m_exeVersion;
		public PatchExeVersion ExeVersion
		{
			get { return m_exeVersion; }
		}

		private string m_filename;
		public string Filename
		{
			get { return m_filename; }
		}

		public PatchInfo(string patchFilename)
		{
			// The existence check comes first, so a missing file is reported as not found rather
			// than as an invalid format.
			if (!File.Exists(patchFilename))
			{
				throw new UserFriendlyException(
					ErrorTypeId.PatchFileNotFound,
					SR.UFExceptionPatchFileNotFound(patchFilename),
					new FileNotFoundException(SR.ExceptionPatchFileNotFound(patchFilename), patchFilename));
			}

			bool isValidPatch = false;

			m_filename = patchFilename;

			// Upper-casing makes the extension match case-insensitive, so "patch.NcPatch" is
			// accepted.
			string patchFileExtension = Path.GetExtension(patchFilename).ToUpperInvariant();
			switch (patchFileExtension)
			{
				case ".NCPATCH":
				case ".RAR":
					isValidPatch = true;
					m_type = PatchType.Raw;
					break;
				case ".EXE":
					isValidPatch = true;
					m_type = PatchType.SelfExecutable;

					FileVersionInfo patchVersionInfo = FileVersionInfo.GetVersionInfo(patchFilename);
					Version patchVersion = VersionUtilities.CreateFullVersion(patchVersionInfo.FileVersion);
					// For example, a file version of 1.5 gives Version1 and 2.0.3 gives Version2.
					// A version of 2.2 or later assigns neither, so the field keeps its default
					// value.
					if (patchVersion < new Version(2, 0))
					{
						m_exeVersion = PatchExeVersion.Version1;
					}
					else if (patchVersion < new Version(2,1,0))
					{
						m_exeVersion = PatchExeVersion.Version2;
					}
					break;
				default:
					break;
			}

			if (!isValidPatch)
			{
				throw new UserFriendlyException(
					ErrorTypeId.InvalidPatchFormat,
					SR.UFExceptionInvalidPatchFormat(patchFilename),
					new ArgumentException(SR.ExceptionInvalidPatchFormat(patchFilename), patchFilename));
			}
		}
	}
}
