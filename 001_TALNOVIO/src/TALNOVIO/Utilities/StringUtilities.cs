using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Net.Sockets;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// StringUtilities class has extension methods that operate
	/// on the String primitive types, adding utility functions
	/// not present in the base String class.
	/// </summary>
	public static class StringUtilities
	{
		/// <summary>
		/// Returns a new version of the given string with the first chacterIndex
		/// characters removed.
		/// </summary>
		/// <param name="strippedChars">This index position is exclusive, removing only
		/// up to, but not including, this position.</param>
		/// <returns>The newly stripped string</returns>
		public static string StripAtAndBefore(this string str, int strippedChars)
		{
			// Keeps the characters after index strippedChars. For example, "abc\\de" with 3 gives
			// "de". The index must be below Length.
			return str.Substring(strippedChars+1, str.Length - strippedChars - 1);
		}

		/// <summary>
		/// Returns the characters before index strippedChars, dropping it and all after it. For
		/// example, "game.xml" with 4 gives "game".
		/// </summary>
		public static string StripAtAndAfter(this string str, int strippedChars)
		{
			return str.Substring(0, strippedChars);
		}

		/// <summary>
		/// Joins the strings with single spaces.
		/// </summary>
		public static string Combine(string[] strings)
		{
			return String.Join(" ", strings);
		}

		/// <summary>
		/// Puts indentLevel spaces before every line of the text.
		/// </summary>
		public static string Indent(string text, int indentLevel)
		{
			string indent = new string(' ', indentLevel);
			return indent + text.Replace("\n", "\n" + indent);
		}

		/// <summary>
		/// True when the text is made of digits only; value then holds the number.
		/// </summary>
		public static bool IsStringNumericIntegral(string str, out int value)
		{
			return Int32.TryParse(str, NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}

		/// <summary>
		/// Replaces each character not allowed in a file name with the given one.
		/// </summary>
		public static string ReplaceIllegalFilenameCharacters(string filename, char replacement)
		{
			foreach (char illegal in Path.GetInvalidFileNameChars())
			{
				filename = filename.Replace(illegal, replacement);
			}
			return filename;
		}
	}
}
