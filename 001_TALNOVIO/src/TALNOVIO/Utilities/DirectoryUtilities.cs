using System;
using System.IO;

namespace TALNOVIO.Utilities
{
	public static class DirectoryUtilities
	{
		public static void GuaranteeDirectoryExists(string directory)
		{
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
		}

		/// <summary>
		/// True for a drive root and for the system's special folders themselves (Windows, Program
		/// Files, Desktop, My Documents and the like), where nothing should be installed directly.
		/// </summary>
		public static bool IsSpecialDirectory(string directory)
		{
			string fullPath = Path.GetFullPath(directory);
			if (PathUtilities.PathsAreEquivalent(fullPath, Path.GetPathRoot(fullPath)))
			{
				return true;
			}

			foreach (Environment.SpecialFolder folder in Enum.GetValues(typeof(Environment.SpecialFolder)))
			{
				string specialPath = Environment.GetFolderPath(folder);
				if (!String.IsNullOrEmpty(specialPath) && PathUtilities.PathsAreEquivalent(fullPath, specialPath))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether a file can be created (and removed again) in the directory.
		/// </summary>
		public static bool HasAccess(string directory)
		{
			string probe = Path.Combine(directory, Path.GetRandomFileName());
			try
			{
				using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
				{
				}
				return true;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
			catch (IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// With recursive false, empty means no files and no subdirectories; with recursive true,
		/// subdirectories that hold no files anywhere below them are allowed.
		/// </summary>
		public static bool IsEmpty(string directory, bool recursive)
		{
			DirectoryInfo info = new DirectoryInfo(directory);
			if (info.GetFiles().Length > 0)
			{
				return false;
			}
			foreach (DirectoryInfo sub in info.GetDirectories())
			{
				if (!recursive || !IsEmpty(sub.FullName, true))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Removes the directory tree when no file is left in it. Returns whether it was removed;
		/// errors give false.
		/// </summary>
		public static bool TryDeleteRecursiveIfEmpty(string directory)
		{
			try
			{
				if (Directory.Exists(directory) && IsEmpty(directory, true))
				{
					Directory.Delete(directory, true);
					return true;
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			return false;
		}

		/// <summary>
		/// Deletes the directory tree after clearing read-only flags on its files.
		/// </summary>
		public static void ForceDeleteDirectory(string directory)
		{
			FileUtilities.ClearAttributesInDirectory(directory, "*", FileAttributes.ReadOnly, true);
			Directory.Delete(directory, true);
		}
	}
}
