using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using TALNOVIO.Utilities;
using UnRarNet;
using UnRarWrapper.Resources;

namespace UnRarWrapper
{
	/// <summary>
	/// Extracts files from a RAR archive held in a stream. Progress follows the position in the
	/// stream. Names are given and returned relative to the archive root, with this system's
	/// directory separator (a '\' in a requested name is taken as a separator too).
	/// </summary>
	public class RarProcessor : AsyncProgressUpdatingOperation
	{
		private const int ErrorHandleDiskFull = 0x27;
		private const int ErrorDiskFull = 0x70;

		public RarProcessor(OperationStateChain operationStateChain)
			: base(operationStateChain)
		{
		}

		/// <summary>
		/// Extracts every entry under targetDirectory and returns the names of the files written,
		/// in archive order.
		/// </summary>
		public List<string> ExtractAllFiles(Stream rarStream, string targetDirectory)
		{
			OperationState state = BeginOperation(SR.OperationExtractingAllFiles);
			try
			{
				List<string> filenames = new List<string>();
				RarFile rarFile = OpenArchive(rarStream);
				try
				{
					while (ReadHeader(rarFile))
					{
						CheckForCancel();
						string targetFilename = Path.Combine(targetDirectory, rarFile.CurrentFile.FileName);
						if (rarFile.CurrentFile.IsDirectory)
						{
							WriteFile(rarFile, targetFilename, true);
						}
						else
						{
							WriteFile(rarFile, targetFilename, false);
							filenames.Add(rarFile.CurrentFile.FileName);
						}
						state.ProgressPercent = (int)(rarStream.Position * 100 / Math.Max(1, rarStream.Length));
					}
				}
				finally
				{
					rarFile.Close();
				}
				return filenames;
			}
			finally
			{
				EndOperation();
			}
		}

		/// <summary>
		/// Extracts the one entry named fileToExtract (compared without regard to case) to
		/// targetFilename.
		/// </summary>
		public void ExtractFile(Stream rarStream, string fileToExtract, string targetFilename)
		{
			BeginOperation(SR.OperationExtractingFile(fileToExtract));
			try
			{
				string wantedName = fileToExtract.Replace('\\', Path.DirectorySeparatorChar);
				RarFile rarFile = OpenArchive(rarStream);
				try
				{
					while (ReadHeader(rarFile))
					{
						CheckForCancel();
						if (!rarFile.CurrentFile.IsDirectory &&
							String.Equals(rarFile.CurrentFile.FileName, wantedName, StringComparison.OrdinalIgnoreCase))
						{
							WriteFile(rarFile, targetFilename, false);
							return;
						}
					}
				}
				finally
				{
					rarFile.Close();
				}
				throw new FileNotFoundException(fileToExtract, fileToExtract);
			}
			finally
			{
				EndOperation();
			}
		}

		private static RarFile OpenArchive(Stream rarStream)
		{
			try
			{
				RarFile rarFile = new RarFile(rarStream);
				rarFile.Open(OpenMode.Extract);
				return rarFile;
			}
			catch (Exception e)
			{
				throw new RarIOException(e.Message, e);
			}
		}

		private static bool ReadHeader(RarFile rarFile)
		{
			try
			{
				return rarFile.ReadHeader();
			}
			catch (Exception e)
			{
				throw new RarIOException(e.Message, e);
			}
		}

		/// <summary>
		/// Write failures become RarIOWriteException; anything else that goes wrong while reading
		/// the entry becomes RarIOException.
		/// </summary>
		private static void WriteFile(RarFile rarFile, string targetFilename, bool isDirectory)
		{
			try
			{
				if (isDirectory)
				{
					Directory.CreateDirectory(targetFilename);
					return;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(targetFilename));
				rarFile.Extract(targetFilename);
			}
			catch (PathTooLongException e)
			{
				throw new RarIOWriteException(WriteIOErrorID.PathTooLong, e.Message, e);
			}
			catch (IOException e)
			{
				int win32Error = Marshal.GetHRForException(e) & 0xFFFF;
				WriteIOErrorID errorID = (win32Error == ErrorDiskFull || win32Error == ErrorHandleDiskFull) ? WriteIOErrorID.DiskSpace : WriteIOErrorID.Unknown;
				throw new RarIOWriteException(errorID, e.Message, e);
			}
			catch (UnauthorizedAccessException e)
			{
				throw new RarIOWriteException(WriteIOErrorID.Unknown, e.Message, e);
			}
			catch (Exception e)
			{
				throw new RarIOException(e.Message, e);
			}
		}
	}
}
