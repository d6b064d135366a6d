using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using TALNOVIO.Logging;

namespace TALNOVIO.PatchShared
{
	/// <summary>
	/// Carries out the simple manifest steps (Run, DeleteFile, CopyFile). Each returns false when
	/// the step failed; the failure itself is logged. Relative paths are taken from rootDirectory
	/// when one is given.
	/// </summary>
	public static class ActionNodeProcessors
	{
		/// <summary>
		/// Starts Command with Arguments (in WorkingDirectory if given). Unless WaitForExit is
		/// false, waits for it and compares its exit code with SuccessCode (0 if absent), both
		/// masked by SuccessMask when one is given.
		/// </summary>
		public static bool ProcessRunNode(XmlNode runNode, string rootDirectory)
		{
			ZalteTix.RunType run = new ZalteTix.RunType(runNode);
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(GetPath(rootDirectory, run.Command.ToString()), run.Arguments.ToString());
				startInfo.UseShellExecute = false;
				if (run.HasWorkingDirectory())
				{
					startInfo.WorkingDirectory = GetPath(rootDirectory, run.WorkingDirectory.ToString());
				}
				using (Process process = Process.Start(startInfo))
				{
					if (run.HasWaitForExit() && !run.WaitForExit.BoolValue())
					{
						return true;
					}
					process.WaitForExit();

					int successCode = run.HasSuccessCode() ? run.SuccessCode.Value : 0;
					int successMask = run.HasSuccessMask() ? run.SuccessMask.Value : ~0;
					return (process.ExitCode & successMask) == (successCode & successMask);
				}
			}
			catch (Exception e)
			{
				Logger.LogAndSwallowException("Could not run " + run.Command.ToString(), e);
				return false;
			}
		}

		/// <summary>
		/// Deletes FileToDelete; a file that is already gone counts as deleted. Force also deletes
		/// a read-only file.
		/// </summary>
		public static bool ProcessDeleteFileNode(XmlNode deleteFileNode, string rootDirectory)
		{
			ZalteTix.DeleteFileType deleteFile = new ZalteTix.DeleteFileType(deleteFileNode);
			string filename = GetPath(rootDirectory, deleteFile.FileToDelete.ToString());
			try
			{
				if (File.Exists(filename))
				{
					if (deleteFile.HasForce() && deleteFile.Force.BoolValue())
					{
						File.SetAttributes(filename, FileAttributes.Normal);
					}
					File.Delete(filename);
				}
				return true;
			}
			catch (Exception e)
			{
				Logger.LogAndSwallowException("Could not delete " + filename, e);
				return false;
			}
		}

		/// <summary>
		/// Copies SourcePath to DestPath, making the destination folder if needed. An existing
		/// destination is replaced only with Force.
		/// </summary>
		public static bool ProcessCopyFileNode(XmlNode copyFileNode, string rootDirectory)
		{
			ZalteTix.CopyFileType copyFile = new ZalteTix.CopyFileType(copyFileNode);
			string source = GetPath(rootDirectory, copyFile.SourcePath.ToString());
			string destination = GetPath(rootDirectory, copyFile.DestPath.ToString());
			try
			{
				bool force = copyFile.HasForce() && copyFile.Force.BoolValue();
				string destinationDirectory = Path.GetDirectoryName(destination);
				if (!String.IsNullOrEmpty(destinationDirectory))
				{
					Directory.CreateDirectory(destinationDirectory);
				}
				if (force && File.Exists(destination))
				{
					File.SetAttributes(destination, FileAttributes.Normal);
				}
				File.Copy(source, destination, force);
				return true;
			}
			catch (Exception e)
			{
				Logger.LogAndSwallowException("Could not copy " + source + " to " + destination, e);
				return false;
			}
		}

		private static string GetPath(string rootDirectory, string path)
		{
			return (rootDirectory == null) ? path : Path.Combine(rootDirectory, path);
		}
	}
}
