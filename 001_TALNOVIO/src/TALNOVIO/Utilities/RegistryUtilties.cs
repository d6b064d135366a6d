using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Registry paths written as "ROOT\sub\key", where ROOT is a hive name or its abbreviation
	/// (HKLM, HKCU, HKCR, HKU, HKCC). The NCAccess methods carry out batches of "EditReg key name
	/// value" and "DelReg key" commands.
	/// </summary>
	public static class RegistryUtilties
	{
		/// <summary>
		/// "DelReg" commands gathered for one later NCAccessDeleteRegKey call.
		/// </summary>
		public static string ExtraDELRegArgs = "";

		public static RegistryKey GetRootKeyFromAbbreviation(string rootKey)
		{
			switch (rootKey.Trim().ToUpperInvariant())
			{
				case "HKLM":
				case "HKEY_LOCAL_MACHINE":
					return Registry.LocalMachine;
				case "HKCU":
				case "HKEY_CURRENT_USER":
					return Registry.CurrentUser;
				case "HKCR":
				case "HKEY_CLASSES_ROOT":
					return Registry.ClassesRoot;
				case "HKU":
				case "HKEY_USERS":
					return Registry.Users;
				case "HKCC":
				case "HKEY_CURRENT_CONFIG":
					return Registry.CurrentConfig;
				default:
					throw new ArgumentException("Unknown registry root key: " + rootKey, "rootKey");
			}
		}

		/// <summary>
		/// Opens a key by its full path (read only), or returns null when it is not there.
		/// </summary>
		public static RegistryKey OpenSubKey(string keyPath)
		{
			string subKey;
			RegistryKey root = SplitRoot(keyPath, out subKey);
			return subKey.Length == 0 ? root : root.OpenSubKey(subKey);
		}

		/// <summary>
		/// Reads a value given as "ROOT\key\valueName"; null when the key or value is missing.
		/// </summary>
		public static object GetSubKeyFieldValue(string valuePath)
		{
			int lastSlash = valuePath.LastIndexOf('\\');
			using (RegistryKey key = OpenSubKey(valuePath.Substring(0, lastSlash)))
			{
				return key == null ? null : key.GetValue(valuePath.Substring(lastSlash + 1));
			}
		}

		/// <summary>
		/// Deletes the value the path names if there is one, otherwise the key (with its subkeys).
		/// </summary>
		public static void DeleteKeyOrValue(string path)
		{
			int lastSlash = path.LastIndexOf('\\');
			string parentPath = path.Substring(0, lastSlash);
			string name = path.Substring(lastSlash + 1);

			string parentSubKey;
			RegistryKey root = SplitRoot(parentPath, out parentSubKey);
			using (RegistryKey parent = parentSubKey.Length == 0 ? root : root.OpenSubKey(parentSubKey, true))
			{
				if (parent == null)
				{
					return;
				}
				if (parent.GetValue(name) != null)
				{
					parent.DeleteValue(name);
				}
				else
				{
					parent.DeleteSubKeyTree(name, false);
				}
			}
		}

		/// <summary>
		/// Writes the root with its full hive name, drops empty path parts and the trailing
		/// backslash: "HKLM\\Software\\\\Game\\" becomes "HKEY_LOCAL_MACHINE\\Software\\Game".
		/// </summary>
		public static void checkRegKeyName(ref string keyName)
		{
			if (keyName == null)
			{
				return;
			}
			string[] parts = keyName.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
			{
				return;
			}
			parts[0] = GetRootKeyFromAbbreviation(parts[0]).Name;
			keyName = String.Join("\\", parts);
		}

		public static void NCAccessEditReg(string keyName, string valueName, string value)
		{
			checkRegKeyName(ref keyName);
			Registry.SetValue(keyName, valueName, value);
		}

		/// <summary>
		/// Carries out a batch of quoted commands: EditReg "key" "name" "value" and DelReg "key".
		/// </summary>
		public static void NCAccessEditReg(string arguments)
		{
			List<string> args = SplitArguments(arguments);
			for (int i = 0; i < args.Count; i++)
			{
				if (String.Equals(args[i], "EditReg", StringComparison.OrdinalIgnoreCase) && i + 3 < args.Count)
				{
					NCAccessEditReg(args[i + 1], args[i + 2], args[i + 3]);
					i += 3;
				}
				else if (String.Equals(args[i], "DelReg", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Count)
				{
					string keyName = args[i + 1];
					checkRegKeyName(ref keyName);
					DeleteKeyOrValue(keyName);
					i += 1;
				}
			}
		}

		/// <summary>
		/// Deletes the keys gathered in ExtraDELRegArgs and clears it.
		/// </summary>
		public static void NCAccessDeleteRegKey()
		{
			string arguments = ExtraDELRegArgs;
			ExtraDELRegArgs = "";
			NCAccessEditReg(arguments);
		}

		/// <summary>
		/// Deletes the gathered keys and then the given one.
		/// </summary>
		public static void NCAccessDeleteRegKey(string keyName)
		{
			ExtraDELRegArgs += " DelReg \"" + keyName + "\" ";
			NCAccessDeleteRegKey();
		}

		static RegistryKey SplitRoot(string keyPath, out string subKey)
		{
			int firstSlash = keyPath.IndexOf('\\');
			subKey = firstSlash < 0 ? "" : keyPath.Substring(firstSlash + 1).Trim('\\');
			return GetRootKeyFromAbbreviation(firstSlash < 0 ? keyPath : keyPath.Substring(0, firstSlash));
		}

		/// <summary>
		/// Splits a command line into arguments: spaces separate, double quotes group, and a
		/// backslash escapes a quote (as in QuoteArgument on the writing side).
		/// </summary>
		static List<string> SplitArguments(string arguments)
		{
			List<string> result = new List<string>();
			StringBuilder current = new StringBuilder();
			bool inQuotes = false;
			bool hasArgument = false;
			for (int i = 0; i < arguments.Length; i++)
			{
				char ch = arguments[i];
				if (ch == '\\')
				{
					int backslashes = 0;
					while (i < arguments.Length && arguments[i] == '\\')
					{
						backslashes++;
						i++;
					}
					if (i < arguments.Length && arguments[i] == '"')
					{
						current.Append('\\', backslashes / 2);
						if (backslashes % 2 == 1)
						{
							current.Append('"');
						}
						else
						{
							inQuotes = !inQuotes;
						}
					}
					else
					{
						current.Append('\\', backslashes);
						i--;
					}
					hasArgument = true;
				}
				else if (ch == '"')
				{
					inQuotes = !inQuotes;
					hasArgument = true;
				}
				else if (ch == ' ' && !inQuotes)
				{
					if (hasArgument)
					{
						result.Add(current.ToString());
						current.Length = 0;
						hasArgument = false;
					}
				}
				else
				{
					current.Append(ch);
					hasArgument = true;
				}
			}
			if (hasArgument)
			{
				result.Add(current.ToString());
			}
			return result;
		}
	}
}
