using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;

using IniHandler;

using Microsoft.Win32.SafeHandles;

using TALNOVIO.Logging;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Static helpers for touching, rolling, renumbering, copying, deleting and scheduling
	/// replacement of files. Most members let IO exceptions propagate; only TryTouchFile and
	/// IsRenamable turn failures into a false result.
	/// </summary>
	public static class FileUtilities
	{
		#region Public Methods

		/// <summary>
		/// Returns false on any failure, including a missing file, a path that is not valid or
		/// access being denied, so the caller never sees the reason.
		/// </summary>
		public static bool TryTouchFile(string filename)
		{
			try 
			{
				TouchFile(filename);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Modifies the lastWriteTime of an existing file to be the current time.
		/// </summary>
		/// <param name="filename"></param>
		public static void TouchFile(string filename)
		{
			FileInfo fileInfo = new FileInfo(filename);
			if (fileInfo.Exists == false)
			{
				// The message is empty; the missing path travels only in the exception's FileName.
				throw new System.IO.FileNotFoundException("", filename);
			}

			// Setting the write time on a read-only file fails, so the flag is lifted for the
			// change and put back afterwards. If the write time cannot be set, the exception
			// leaves the file without its read-only flag.
			bool isReadOnly = ((fileInfo.Attributes & FileAttributes.ReadOnly) != 0);

			if (isReadOnly)
			{
				ClearAttributes(fileInfo, FileAttributes.ReadOnly);
			}

			// Local time is used, so the file gets the machine's clock and not UTC.
			fileInfo.LastWriteTime = System.DateTime.Now;

			if (isReadOnly)
			{
				SetAttributes(fileInfo, FileAttributes.ReadOnly);
			}
		}

		public static string ReadTextFile(string path)
		{
			using (StreamReader streamReader = File.OpenText(path))
			{
				return streamReader.ReadToEnd();
			}
		}

		public static void WriteTextFile(string path, string contents)
		{
			// File.Create truncates an existing file, so no old bytes remain after the new
			// content.
			using (StreamWriter writer = new StreamWriter(File.Create(path)))
			{
				writer.Write(contents);
			}
		}

		/// <summary>
		/// Pads the trailing number to at least three digits, so 7 becomes "007" and 1234 stays
		/// "1234".
		/// </summary>
		const string c_numberFormat = "{0:D3}";

		/// <summary>
		/// Shifts log-style files up by one: base becomes base001, base001 becomes base002, and so
		/// on. The caller then has the base name free.
		/// </summary>
		public static void RollNumberedFiles(string sourceFile, int highestTrailingNumber)
		{
			RollNumberedFiles(sourceFile, highestTrailingNumber, c_numberFormat);
		}
		/// <summary>
		/// highestTrailingNumber is how many files survive the roll; -1 keeps them all. With a
		/// value of 3 and five compacted files, the entries at indexes 4 and 3 are deleted. Indexes
		/// 2, 1 and 0 then move to 003, 002 and 001.
		/// </summary>
		public static void RollNumberedFiles(string sourceFile, int highestTrailingNumber, string numericFormatString)
		{
			string baseName = Path.GetFileNameWithoutExtension(sourceFile);
			string extension = Path.GetExtension(sourceFile);
			string directory = Path.GetDirectoryName(sourceFile);

			string[] filesToRoll = CompactNumberedFiles(sourceFile, numericFormatString);

			// Delete anything at or above our delete index
			int i;
			if (highestTrailingNumber != -1)
			{
				// Deleting from the highest index down keeps the array's entries in step with the
				// files that are still on disk.
				for (i = filesToRoll.Length - 1; i >= highestTrailingNumber; i--)
				{
					File.Delete(filesToRoll[i]);
				}
			}

			int startIndex;
			if (highestTrailingNumber == -1)
			{
				startIndex = filesToRoll.Length - 1;
			}
			else
			{
				// Math.Min stops the loop from reaching past the array when there are fewer files
				// than the limit.
				startIndex = Math.Min(highestTrailingNumber, filesToRoll.Length) - 1;
			}

			// Moving from the highest index down frees each target name before it is used, so no
			// File.Move collides with a file that has not yet been moved.
			for (int index = startIndex; index >= 0; index--)
			{
				// Index 0, the unnumbered base file, becomes 001. Every file therefore ends up one
				// number higher.
				string targetFilename = Path.Combine(directory, baseName + string.Format(numericFormatString, (index + 1)) + extension);
				File.Move(filesToRoll[index], targetFilename);
			}
		}

		public static string[] CompactNumberedFiles(string sourceFile)
		{
			return CompactNumberedFiles(sourceFile, c_numberFormat);
		}
		/// <summary>
		/// Renames the set so the numbers become a gapless run: base, 001, 002, and so on. It
		/// returns the new full paths in that order, so index i holds the file numbered i, and
		/// index 0 holds the base.
		/// </summary>
		public static string[] CompactNumberedFiles(string sourceFile, string numericFormat)
		{
			string baseName = Path.GetFileNameWithoutExtension(sourceFile);
			string extension = Path.GetExtension(sourceFile);
			string directory = Path.GetDirectoryName(sourceFile);

			// Normalize the base file to the no-number zero index number
			NormalizeNumberedFiles(sourceFile, numericFormat);

			int[] trailingNumbers;
			string[] files = GetNumberedFiles(sourceFile, out trailingNumbers);
			// Only the numbers are sorted; the file array is not. Paths are rebuilt from each
			// number rather than taken from files[index].
			ArrayList numbers = new ArrayList(trailingNumbers);
			numbers.Sort();
			string[] modifiedFilenames = new string[files.Length];

			// Numbers map to slots from the lowest up. Slot i is never above its source number, so
			// each target is either the file itself or a name that was already vacated.
			for (int index = 0; index < numbers.Count; index++)
			{
				// Rename all our old names starting from low to high, safe for target renaming.
				string targetName;
				if (index == 0)
				{
					targetName = Path.Combine(directory, baseName + extension);
					// -1 marks the base file itself, which needs no move. If there is no base
					// file, the lowest numbered file is moved into the base name.
					if ((int)numbers[index] != -1)
					{
						string sourceName = Path.Combine(directory, baseName + string.Format(numericFormat, (int)numbers[index]) + extension);
						File.Move(sourceName, targetName);
					}
				}
				else
				{
					targetName = Path.Combine(directory, baseName + string.Format(numericFormat, index) + extension);

					// When slot 0 was filled by moving a numbered file, numbers[index] can still
					// equal index here for a later file, and that file is left in place.
					if (index != (int)numbers[index])
					{
						string sourceName = Path.Combine(directory, baseName + string.Format(numericFormat, (int)numbers[index]) + extension);
						File.Move(sourceName, targetName);
					}
				}
				modifiedFilenames[index] = targetName;
			}
			return modifiedFilenames;
		}

		public static string[] GetNumberedFiles(string sourceFile)
		{
			int[] dummy;
			return GetNumberedFiles(sourceFile, out dummy);
		}
		/// <summary>
		/// Lists the base file plus the files whose name between base name and extension is
		/// numeric. trailingNumbers is parallel to the result, with -1 for the unnumbered base. For
		/// "log.txt" it matches "log.txt" and "log012.txt" (number 12), but not "logx.txt".
		/// </summary>
		public static string[] GetNumberedFiles(string sourceFile, out int[] trailingNumbers)
		{
			string baseName = Path.GetFileNameWithoutExtension(sourceFile);
			string extension = Path.GetExtension(sourceFile);
			string directory = Path.GetDirectoryName(sourceFile);

			// The wildcard also matches names with other text after the base name. Those are
			// filtered out below by the numeric suffix check.
			string[] files = Directory.GetFiles(directory, baseName + "*" + extension);

			ArrayList trueFiles = new ArrayList();
			ArrayList numbers = new ArrayList();


			foreach (string file in files)
			{
				string targetName = Path.GetFileNameWithoutExtension(file);
				string suffix = targetName.Remove(0, baseName.Length);

				if (suffix != "")
				{
					int trailingNumber;
					if (StringUtilities.IsStringNumericIntegral(suffix, out trailingNumber))
					{
						trueFiles.Add(file);
						numbers.Add(trailingNumber);
					}
				}
				else
				{
					trueFiles.Add(file);
					numbers.Add(-1);
				}

			}
			trailingNumbers = (int[])numbers.ToArray(typeof(int));
			return (string[])trueFiles.ToArray(typeof(string));
		}

		/// <summary>
		/// Gives every numbered file the same padding, and folds number 0 into the plain base name.
		/// For example "log7.txt" becomes "log007.txt", and "log000.txt" becomes "log.txt".
		/// </summary>
		public static void NormalizeNumberedFiles(string sourceFile, string numberFormatString)
		{
			string directory = Path.GetDirectoryName(sourceFile);
			string baseName = Path.GetFileNameWithoutExtension(sourceFile);
			string extension = Path.GetExtension(sourceFile);

			int[] trailingNumbers;
			string[] files = GetNumberedFiles(sourceFile, out trailingNumbers);

			for (int index = 0; index < files.Length; index++)
			{
				string targetName;
				if ((trailingNumbers[index] == 0 || trailingNumbers[index] == -1))
				{
					targetName = Path.Combine(directory, baseName + extension);
				}
				else
				{
					targetName = Path.Combine(directory, baseName + string.Format(numberFormatString, trailingNumbers[index]) + extension);
				}

				if (!PathUtilities.PathsAreEquivalent(targetName, files[index]))
				{
					// ForceMove replaces whatever already holds the target name. If both "log.txt"
					// and "log0.txt" exist, one of them is overwritten.
					ForceMove(files[index], targetName);
				}
			}
		}

		/// <summary>
		/// Renames the file to the next number after the highest one in its name family, for
		/// example "data3.bin" to "data8.bin" when "data7.bin" exists. It returns the new path.
		/// </summary>
		public static string MoveToNextHighestNumberedFilename(string filename)
		{
			if (File.Exists(filename) == false)
			{
				throw new System.IO.FileNotFoundException("File not found", filename);
			}

			string targetFile = GetNextHighestNumberedFilename(filename);

			File.Move(filename, targetFile);
			return targetFile;
		}

		public static void DeleteFiles(string[] files)
		{
			foreach (string file in files)
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// Files with no trailing digits count as 0, so they only match when minTrailingNumber is
		/// negative.
		/// </summary>
		public static string[] GetNumberedFilesHigherThan(string baseFilename, int minTrailingNumber)
		{
			string baseName = Path.GetFileNameWithoutExtension(baseFilename);
			string directory = Path.GetDirectoryName(baseFilename);

			// The match ignores the extension, so files of any extension that share the base
			// prefix are considered.
			string[] files = Directory.GetFiles(directory, baseName + "*");

			ArrayList matchingList = new ArrayList();

			foreach (string file in files)
			{
				string textPortion;
				string trailingNumber;
				GetFilenameTrailingNumber(file, out textPortion, out trailingNumber);

				int numberValue = 0;

				if (trailingNumber != null)
				{
					// Int32.Parse throws OverflowException on a digit run too long for an int, for
					// example a name that ends in a long timestamp.
					numberValue = Int32.Parse(trailingNumber);
				}
				
				if (numberValue > minTrailingNumber)
				{
					matchingList.Add(file);
				}
			}
			return (string[])matchingList.ToArray(typeof(string));
		}

		static Regex s_trailingNumberRegex;
		static Regex TrailingNumberRegex
		{
			get
			{
				if (s_trailingNumberRegex == null)
				{
					// The lazy text part hands every trailing digit to the number: "build2024"
					// splits into "build" and "2024". Creation is not locked, so two threads may
					// each build an instance, which does no harm.
					s_trailingNumberRegex = new Regex("(?<TextPortion>.*?)(?<TrailingNumber>\\d+)$");
				}
				return s_trailingNumberRegex;
			}
		}
		static void GetFilenameTrailingNumber(string filename, out string textPortion, out string trailingNumber)
		{
			string baseName = Path.GetFileNameWithoutExtension(filename);

			Match match = TrailingNumberRegex.Match(baseName);

			if (match.Success == true)
			{
				trailingNumber = match.Groups["TrailingNumber"].Value;
				textPortion = match.Groups["TextPortion"].Value;
			}
			else
			{
				textPortion = baseName;
				trailingNumber = null;
			}
		}

		public static string GetNextHighestNumberedFilename(string filename)
		{
			string text;
			string numberValue;
			GetFilenameTrailingNumber(filename, out text, out numberValue);		

			string directory = Path.GetDirectoryName(filename);

			// Files whose names have no digits are counted as 0. They never raise the maximum
			// above the number in the file's own name.
			string[] files = Directory.GetFiles(directory, text + "*");

			int maxNumber = 0;

			if (numberValue != null)
			{
				maxNumber = Int32.Parse(numberValue);
			}

			foreach (string file in files)
			{
				string textPortion;
				string trailingNumber;
				GetFilenameTrailingNumber(file, out textPortion, out trailingNumber);

				int numValue = 0;
				if (trailingNumber != null)
				{
					numValue = Int32.Parse(trailingNumber);
				}
				if (numValue > maxNumber)
				{
					maxNumber = numValue;
				}
			}
			// Number padding is not kept: "log007.txt" with no higher siblings gives "log8.txt".
			return Path.Combine(Path.GetDirectoryName(filename), text + ++maxNumber + Path.GetExtension(filename));
		}

		/// <summary>
		/// Forcefully deletes a file by clearing attributes before deletion.
		/// </summary>
		/// <param name="filename"></param>
		public static void ForceDelete(string filename)
		{
			ForceDelete(new FileInfo(filename));
		}
		public static void ForceDelete(FileInfo file)
		{
			// Only ReadOnly is cleared, because that is the attribute that stops Delete. Hidden
			// and System are left as they are.
			ClearAttributes(file, FileAttributes.ReadOnly);
			file.Delete();
		}

		/// <summary>
		/// Forcefully moves a file by clearing attributes before deletion.
		/// </summary>
		/// <param name="filename"></param>
		public static void ForceMove(string sourceFile, string targetFile)
		{
			ForceMove(new FileInfo(sourceFile), new FileInfo(targetFile));
		}
		public static void ForceMove(string sourceFile, FileInfo  targetFile)
		{
			ForceMove(new FileInfo(sourceFile), targetFile);
		}
		public static void ForceMove(FileInfo sourceFile, string targetFile)
		{
			ForceMove(sourceFile, new FileInfo(targetFile));
		}
		public static void ForceMove(FileInfo sourceFile, FileInfo  targetFile)
		{
			// The existing target is removed first, because MoveTo throws when the destination
			// exists.
			if (targetFile.Exists)
			{
				ForceDelete(targetFile);
			}
			sourceFile.MoveTo(targetFile.FullName);
		}

		public static void ForceCopy(string sourceFile, string targetFile)
		{
			ForceCopy(new FileInfo(sourceFile), new FileInfo(targetFile));
		}
		public static void ForceCopy(string sourceFile, FileInfo  targetFile)
		{
			ForceCopy(new FileInfo(sourceFile), targetFile);
		}
		public static void ForceCopy(FileInfo sourceFile, string targetFile)
		{
			ForceCopy(sourceFile, new FileInfo(targetFile));
		}
		public static void ForceCopy(FileInfo sourceFile, FileInfo  targetFile)
		{
			if (targetFile.Exists)
			{
				ForceDelete(targetFile);
			}
			// CopyTo without overwrite; the earlier delete is what lets a copy replace the target.
			sourceFile.CopyTo(targetFile.FullName);
		}

		public static void ClearAttributes(string filename, FileAttributes attributes)
		{
			ClearAttributes(new FileInfo(filename), attributes);
		}
		public static void ClearAttributes(FileInfo file, FileAttributes attributes)
		{
			file.Attributes &= ~attributes;
		}

		public static void SetAttributes(string filename, FileAttributes attributes)
		{
			SetAttributes(new FileInfo(filename), attributes);
		}
		public static void SetAttributes(FileInfo file, FileAttributes attributes)
		{
			file.Attributes |= attributes;
		}

		/// <summary>Sets the specified attributes on all files within a directory matching a given search pattern</summary>
		/// <param name="directory">The directory within which to set the specified file attributes</param>
		/// <param name="searchPattern">A search pattern used to identify all files within the given directory for which to set the given file attributes</param>
		/// <param name="attributes">The file attributes to set on each file within the given directory (Which match the given search pattern)</param>
		/// <param name="recursive">Flag indicating whether or not to search through sub-directories of the given directory (true to search; false to not search)</param>
		public static void SetAttributesInDirectory(string directory, string searchPattern, FileAttributes attributes, bool recursive)
		{
			SetAttributesInDirectory(new DirectoryInfo(directory), searchPattern, attributes, recursive);
		}

		/// <summary>Sets the specified attributes on all files within a directory matching a given search pattern</summary>
		/// <param name="directory">The directory within which to set the specified file attributes</param>
		/// <param name="searchPattern">A search pattern used to identify all files within the given directory for which to set the given file attributes</param>
		/// <param name="attributes">The file attributes to set on each file within the given directory (Which match the given search pattern)</param>
		/// <param name="recursive">Flag indicating whether or not to search through sub-directories of the given directory (true to search; false to not search)</param>
		public static void SetAttributesInDirectory(DirectoryInfo directory, string searchPattern, FileAttributes attributes, bool recursive)
		{
			FileInfo[] files = directory.GetFiles(searchPattern);

			foreach (FileInfo file in files)
			{
				SetAttributes(file, attributes);
			}

			if (recursive)
			{
				DirectoryInfo[] directories = directory.GetDirectories();

				foreach (DirectoryInfo sub in directories)
				{
					SetAttributesInDirectory(sub, searchPattern, attributes, recursive);
				}
			}
		}

		/// <summary>Clears the specified attributes on all files within a directory matching a given search pattern</summary>
		/// <param name="directory">The directory within which to clear the specified file attributes</param>
		/// <param name="searchPattern">A search pattern used to identify all files within the given directory for which to clear the given file attributes</param>
		/// <param name="attributes">The file attributes to clear on each file within the given directory (Which match the given search pattern)</param>
		/// <param name="recursive">Flag indicating whether or not to search through sub-directories of the given directory (true to search; false to not search)</param>
		public static void ClearAttributesInDirectory(string directory, string searchPattern, FileAttributes attributes, bool recursive)
		{
			ClearAttributesInDirectory(new DirectoryInfo(directory), searchPattern, attributes, recursive);
		}

		/// <summary>Clears the specified attributes on all files within a directory matching a given search pattern</summary>
		/// <param name="directory">The directory within which to clear the specified file attributes</param>
		/// <param name="searchPattern">A search pattern used to identify all files within the given directory for which to clear the given file attributes</param>
		/// <param name="attributes">The file attributes to clear on each file within the given directory (Which match the given search pattern)</param>
		/// <param name="recursive">Flag indicating whether or not to search through sub-directories of the given directory (true to search; false to not search)</param>
		public static void ClearAttributesInDirectory(DirectoryInfo directory, string searchPattern, FileAttributes attributes, bool recursive)
		{
			FileInfo[] files = directory.GetFiles(searchPattern);

			foreach (FileInfo file in files)
			{
				ClearAttributes(file, attributes);
			}

			if (recursive)
			{
				DirectoryInfo[] directories = directory.GetDirectories();

				foreach (DirectoryInfo sub in directories)
				{
					ClearAttributesInDirectory(sub, searchPattern, attributes, recursive);
				}
			}
		}

		/// <summary>Deletes files matching a given pattern within a given directory.</summary>
		/// <param name="directoryName">The fully-qualified, existing, directory within which to delete files.</param>
		/// <param name="searchPattern">A search pattern, used to match files to delete within the given directory.</param>
		/// <param name="recursive">Indicates whether or not to search recursively (Delete files within sub-directories of the given directory).</param>
		/// <param name="force">
		/// Flag indicating whether to forcefully delete the file, by clearing attributes prior to deletion 
		/// (True means forcefully delete, False means delete as is)
		/// </param>
		public static void DeleteFiles(string directoryName, string searchPattern, bool recursive, bool force)
		{
			DeleteFiles(new DirectoryInfo(directoryName), searchPattern, recursive, force);
		}
		/// <summary>Deletes files matching a given pattern within a given directory.</summary>
		/// <param name="directory">The fully-qualified, existing, directory within which to delete files.</param>
		/// <param name="searchPattern">A search pattern, used to match files to delete within the given directory.</param>
		/// <param name="recursive">Indicates whether or not to search recursively (Delete files within sub-directories of the given directory).</param>
		/// <param name="force">Flag indicating whether to forcefully delete the file, by clearing attributes prior to deletion</param>
		public static void DeleteFiles(DirectoryInfo directory, string searchPattern, bool recursive, bool force)
		{
			FileInfo[] files = directory.GetFiles(searchPattern);

			foreach (FileInfo file in files)
			{
				if (force)
				{
					ForceDelete(file);
				}
				else
				{
					file.Delete();
				}
			}

			if (recursive)
			{
				DirectoryInfo[] directories = directory.GetDirectories();

				foreach (DirectoryInfo sub in directories)
				{
					DeleteFiles(sub, searchPattern, recursive, force);
				}
			}
		}

		/// <summary>Copy files from one directory (one-level or recursively for all sub-directories) to another</summary>
		/// <param name="sourceDirectory">The directory within which to obtain files from</param>
		/// <param name="targetDirectory">The directory to place files into</param>
		/// <param name="searchPattern">A search pattern used to select the files to copy</param>
		/// <param name="overwrite">Flag indicating whether or not to overwrite any existing files in place (True means replace if exist, false means failure)</param>
		/// <param name="recursive">Flag indicating whether or not to obtain source files recursively from sub-directories</param>
		public static void CopyFiles(string sourceDirectory, string targetDirectory, string searchPattern, bool overwrite, bool recursive)
		{
			CopyFiles(new DirectoryInfo(sourceDirectory), targetDirectory, searchPattern, overwrite, recursive);
		}

		/// <summary>Copy files from one directory (one-level or recursively for all sub-directories) to another</summary>
		/// <param name="directory">The directory within which to obtain files from</param>
		/// <param name="targetDirectory">The directory to place found files into</param>
		/// <param name="searchPattern">A search pattern used to select the files to copy</param>
		/// <param name="overwrite">Flag indicating whether or not to overwrite any existing files in place (True means replace if exist, false means failure)</param>
		/// <param name="recursive">Flag indicating whether or not to obtain source files recursively from sub-directories</param>
		public static void CopyFiles(DirectoryInfo directory, string targetDirectory, string searchPattern, bool overwrite, bool recursive)
		{
			DirectoryUtilities.GuaranteeDirectoryExists(targetDirectory);
			
			// Only files matching searchPattern are copied; every sub-directory is still visited.
			ArrayList foundList = new ArrayList(directory.GetFiles(searchPattern));
			foundList.AddRange(directory.GetDirectories());
			FileSystemInfo[] foundItems = (FileSystemInfo[])foundList.ToArray(typeof(FileSystemInfo));

			// Iterate over the items found within this directory, copying target files, and recursing through sub directories
			foreach (FileSystemInfo item in foundItems)
			{
				string targetName = Path.Combine(targetDirectory, item.Name);

				if (item is FileInfo)
				{
					File.Copy(item.FullName, targetName, overwrite);
				}
				else if (item is DirectoryInfo)
				{
					if (recursive)
					{
						// This ensures the current target directory; the subdirectory itself is
						// created by the recursive call.
						DirectoryUtilities.GuaranteeDirectoryExists(targetDirectory);
						// Recursively search through sub-directories for more
						// matching files, as well as new sub-directories
						CopyFiles(item as DirectoryInfo, targetName, searchPattern, overwrite, recursive);
					}
				}
			}
		}

		/// <summary>
		/// Tests if a file can be renamed or not by renaming it temporarily.
		/// </summary>
		public static bool IsRenamable(string filename)
		{
			return IsRenamable(new FileInfo(filename));
		}
		/// <summary>
		/// Tests if a file can be renamed or not by renaming it temporarily.
		/// </summary>
		public static bool IsRenamable(FileInfo file)
		{
			if (file.Exists)
			{
				try
				{
					// The probe renames the file away and back. Another process may briefly see
					// the file missing, or see the ".TempMoved" name.
					string tempName = file.FullName + ".TempMoved";
					string originalName = file.FullName;
					File.Move(originalName, tempName);
					try
					{
						File.Move(tempName, originalName);
					}
					catch (Exception)
					{
						// A quick rename back can fail while something such as a scanner touches
						// the moved file, so it tries once more after 3 seconds. If that second
						// try fails, the result is false and the file keeps its temporary name.
						System.Threading.Thread.Sleep(3000);
						File.Move(tempName, originalName);
					}
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}

			// A missing file is reported as not renamable.
			return false;
		}
		
		/// <summary>Tests if a given file is currently locked</summary>
		/// <param name="filename">A fully-qualified path to the file to test lock status on</param>
		/// <returns>True if the file is currently locked, otherwise, false</returns>
		public static bool IsLocked(string filename)
		{
			return IsLocked(new FileInfo(filename));
		}

		/// <summary>Attempts to open a file in order to determine whether or not the file is currently locked, 
		/// throwing no exceptions in either success or failure for the file's lock status.</summary>
		/// <param name="file">The file to test the lock status on</param>
		/// <returns>True to indicate the file is currently locked, otherwise, false</returns>
		public static bool IsLocked(FileInfo file)
		{
			// A missing file counts as not locked.
			if (file.Exists)
			{
				FileAttributes originalAttributes = file.Attributes;

				// Clear read-only status, or attempting to open a file in write mode will fail
				try
				{
					ClearAttributes(file, FileAttributes.ReadOnly);
				}
				catch (IOException)
				{
					// IOException can happen when the file is right in the middle
					// of being opened, closed, or otherwise being accessed, in such a case,
					// we treat it as locked.
					return true;
				}
				catch (UnauthorizedAccessException)
				{
					return true;
				}

				FileStream stream = null;
				try
				{
					// This may throw a System.IO.IOException exception is the file is locked already by another
					// process
					stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
				}
				catch (IOException)
				{
					// IOException can happen when the file is right in the middle
					// of being opened, closed, or otherwise being accessed, in such a case,
					// we treat it as locked.
					return true;
				}
				catch (UnauthorizedAccessException)
				{
					return true;
				}
				finally
				{
					// Refresh (as opening the file may have changed the attributes, a little known fact)
					file.Refresh();

					// If the file exists after refresh, attempt to restore the attributes.
					if (file.Exists)
					{
						// This restores the original read-only flag that was cleared before the
						// open.
						file.Attributes = originalAttributes;
					}

					if (stream != null)
					{
						stream.Close();
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Opens a new temp file that is deleted when its handle closes.
		/// </summary>
		public static FileStream CreateTemporaryFile()
		{
			return CreateTemporaryFile(Path.GetTempFileName(), true);
		}
		public static FileStream CreateTemporaryFile(bool deleteOnClose)
		{
			return CreateTemporaryFile(Path.GetTempFileName(), deleteOnClose);
		}
		public static FileStream CreateTemporaryFile(string filename, bool deleteOnClose)
		{
			Win32.EFileAttributes attributes = Win32.EFileAttributes.Temporary;
			if (deleteOnClose)
			{
				attributes |= Win32.EFileAttributes.DeleteOnClose;
			}
			// GENERIC_ALL with read-only sharing: other processes can read but cannot write or
			// delete while the stream is open.
			SafeFileHandle safeFileHandle = Win32.CreateFile(filename, Win32.EFileAccess.GenericAll, Win32.EFileShare.Read, IntPtr.Zero,
				Win32.ECreationDisposition.CreateAlways, attributes, IntPtr.Zero);

			if (safeFileHandle.IsInvalid)
			{
				Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
			}
			else
			{
				return new FileStream(safeFileHandle, FileAccess.ReadWrite);
			}
			// Never reached; ThrowExceptionForHR throws for the error code of the failed create.
			return null;
		}
		public static FileStream OpenTemporaryFile(string filename, bool deleteOnClose)
		{
			Win32.EFileAttributes attributes = Win32.EFileAttributes.Temporary;
			if (deleteOnClose)
			{
				attributes |= Win32.EFileAttributes.DeleteOnClose;
			}
			SafeFileHandle safeFileHandle = Win32.CreateFile(filename, Win32.EFileAccess.GenericRead, Win32.EFileShare.Read, IntPtr.Zero,
				Win32.ECreationDisposition.OpenExisting, attributes, IntPtr.Zero);

			if (safeFileHandle.IsInvalid)
			{
				Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
			}
			else
			{
				// The handle was opened with read access only, so writes through this stream fail
				// even though it is declared ReadWrite.
				return new FileStream(safeFileHandle, FileAccess.ReadWrite);
			}
			return null;
		}
		public static void MoveFileOnReboot(string sourceFile, string destFile)
		{
			// The reboot-time rename runs without this process's working directory, so the paths
			// must be absolute.
			sourceFile = Path.GetFullPath(sourceFile);
			if (destFile != null)
			{
				destFile = Path.GetFullPath(destFile);
			}

			if (SystemUtilities.IsWinNTOrBetter())
			{
				// A null destination with DELAY_UNTIL_REBOOT schedules a delete. REPLACE_EXISTING
				// lets the move overwrite a file left at the destination.
				bool success = Win32.MoveFileEx(sourceFile, destFile, Win32.MoveFileFlags.MOVEFILE_REPLACE_EXISTING | Win32.MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
				if (!success)
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
			}
			else
			{
				// Before NT, pending renames are listed in the [rename] section of Wininit.ini, as
				// destination=source.
				string winInitFullname = GetWinInitFullname();

				// Create it if it doesn't exist
				if (!File.Exists(winInitFullname))
				{
					File.CreateText(winInitFullname).Close();
				}

				IniHandler.IniHandler handler = new IniHandler.IniHandler(winInitFullname);

				handler.WriteValue("rename", destFile != null ? destFile : "NUL", sourceFile);
			}
		}
		static string GetWinInitFullname()
		{
			return Path.Combine(SystemUtilities.GetWindowsDirectory(), "Wininit.ini");
		}
		public static void DeleteFileOnReboot(string filename)
		{
			// Moving it to nothing means to delete it.
			MoveFileOnReboot(filename, null);
		}
		#endregion
	}
}
