using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Management;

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
	}
}
