using System;
using System.IO;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// PathUtilities has useful methods and functions for working with path strings and files
	/// </summary>
	public static class PathUtilities
	{
		/// <summary>
		/// Determines If a given path is on a network "share"
		/// </summary>
		/// <param name="path">Path to check for network share</param>
		/// <returns>true is share, otherwise false</returns>
		public static bool IsUncPath(string path)
		{
			// Throws UriFormatException for relative or malformed paths.
			Uri uri = new Uri(path);

			if (uri.IsUnc)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Attempts to build a fully qualified path out of the passed in path.  
		///
		/// Unike Path.GetFullPath(), this method will not throw an exception, 
		/// if it can't.
		/// </summary>
		/// <param name="path">The (possibly mixed case, possibly relative, etc) path to translate</param>
		/// <returns>A fully qualified path, or null if one couldn't be built</returns>
		public static string TryGetFullPath(string path)
		{
			if (path == null) 
			{
				return null;
			}

			try
			{
				return Path.GetFullPath(path);
			}
			catch (ArgumentException) { return null; }
			catch (NotSupportedException) { return null; }
			catch (PathTooLongException) { return null; }
		}

		/// <summary>
		/// Only backslash is treated as a separator. For example, "a\\b\\c.txt" gives "c.txt".
		/// </summary>
		public static string GetLastPartOfPath(string path) 
		{
			int slashPos = path.LastIndexOf('\\');

			if (slashPos == -1)
			{
				return path;
			}

			return path.StripAtAndBefore(slashPos);
		}

		/// <summary>
		/// Matching is case-insensitive, but the result keeps longPath's original casing. Returns
		/// "" when longPath is not under rootPath or equals it.
		/// </summary>
		public static string GetRelativePath(string rootPath, string longPath) 
		{
			rootPath = rootPath.Replace("/", "\\").ToUpperInvariant();
			if (!rootPath.EndsWith("\\")) 
			{
				rootPath += "\\";
			}

			// The Substring below indexes longPath with rootPath's length, which assumes
			// upper-casing keeps the length the same.
			string longUpperPath = longPath.Replace("/", "\\").ToUpperInvariant();

			string relativePath = "";
			if (longUpperPath.StartsWith(rootPath))
			{
				if (rootPath.Length < longUpperPath.Length) 
				{
					relativePath = longPath.Substring(rootPath.Length);
				} 
				else 
				{
					relativePath = "";
				}
			}
			return relativePath;
		}

		/// <summary>
		/// A trailing slash is ignored and slash direction is ignored, so "C:/x" equals "c:\\x\\".
		/// Two nulls are equal.
		/// </summary>
		public static bool PathsAreEquivalent(string path1, string path2) 
		{
			if (path1 == null || path2 == null) 
			{
				return path1 == path2;
			}

			path1 = path1.Replace("/", "\\");
			if (!path1.EndsWith("\\")) 
			{
				path1 += "\\";
			}
			
			path2 = path2.Replace("/", "\\");
			if (!path2.EndsWith("\\")) 
			{
				path2 += "\\";
			}

			return String.Equals(path1, path2, StringComparison.OrdinalIgnoreCase);
		}
		
		/// <summary>
		/// The comparison is case-sensitive and culture-sensitive.
		/// </summary>
		public static bool HasPrefix(string filename, string prefix) 
		{
			string fileTitle = Path.GetFileName(filename);
			return (fileTitle.StartsWith(prefix));
		}

		public static string AddFilePrefix(string filename, string prefix)
		{
			string fileTitle = Path.GetFileName(filename);
			return Path.Combine(Path.GetDirectoryName(filename), prefix + fileTitle);
		}

		public static string RemoveFilePrefix(string filename, string prefix) 
		{
			string fileTitle = Path.GetFileName(filename);
			if (fileTitle.StartsWith(prefix)) 
			{
				// StripAtAndBefore(n) drops n+1 characters, so prefix.Length-1 removes exactly the
				// prefix.
				string strippedTitle = fileTitle.StripAtAndBefore(prefix.Length - 1);

				return Path.Combine(Path.GetDirectoryName(filename), strippedTitle);
			} 
			else 
			{
				return filename;
			}
		}

		public static bool Exists(string path)
		{
			// This method returns true if either a directory or a a file already exist
			// at the given path.
			return (File.Exists(path) || Directory.Exists(path));
		}

		/// <summary>
		/// Returns the first match in the given order, or null. A null directories array throws.
		/// </summary>
		public static string Search(string[] directories, string pathToSearchFor)
		{
			if (pathToSearchFor == null)
			{
				pathToSearchFor = "";
			}

			foreach (string directory in directories) 
			{
				try
				{
					string testPath = Path.Combine(directory, pathToSearchFor);

					if (Exists(testPath)) 
					{
						return testPath;
					}

				} 
				catch(ArgumentException) 
				{
					// This exception right?  Who cares?
				}
			}

			return null;
		}

		public static string StandardSearch(string pathToSearchFor) 
		{
			return StandardSearch(pathToSearchFor, null);
		}
		
		/// <summary>
		/// Search order is the given directories, then the current directory, then the module
		/// directory, then PATH; the first hit wins.
		/// </summary>
		public static string StandardSearch(string pathToSearchFor, string[] firstDirectoriesToSearch)
		{
			// First search any user specified directories
			string result = null;

			if (firstDirectoriesToSearch != null)
			{
				result = PathUtilities.Search(firstDirectoriesToSearch, pathToSearchFor);

				if (result != null) 
				{
					return result;
				}
			}
			// Second search the current directory...
			result = PathUtilities.Search(new string[] {Directory.GetCurrentDirectory()}, pathToSearchFor);

			if (result != null) 
			{
				return result;
			}

			// Third, search the executable directory
			result = PathUtilities.Search(new string[] {SystemUtilities.GetModuleDirectory()}, pathToSearchFor);

			if (result != null) 
			{
				return result;
			}

			// Last, search the path...

			string path = Environment.GetEnvironmentVariable("PATH");

			if (path != null) 
			{
				// Empty PATH entries go to Search as "" and combine into a path relative to the
				// current directory.
				string[] directories = path.Split(';');
				result = PathUtilities.Search(directories, pathToSearchFor);
			
				if (result != null) 
				{
					return result;
				}
			}

			return null;
		}

		/// <summary>
		/// Standardize the given path into the preferred format forcing uppercase
		/// and backslashes.
		/// </summary>
		/// <param name="path">Path to normalize</param>
		/// <returns>Normalized path</returns>
		public static string NormalizePath(string path) 
		{
			if (path == null) 
			{
				return null;
			}

			// Upper-casing makes cache keys case-insensitive.
			return path.ToUpperInvariant().Replace("/", "\\");
		}
	}
}
