using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace IniHandler
{
    /// <summary>
    /// Calls the kernel32 profile (INI) functions; where the system has no kernel32 (Mono off
    /// Windows) a managed stand-in reads and writes the file the same way: sections and keys
    /// match without regard to case, results are written as one byte per character, lists are
    /// separated by '\0' and end with an extra '\0', and the count excludes the final '\0'.
    /// </summary>
    abstract class ProfileFunctions
    {
        public static int WritePrivateProfileString(string psSection, string psKey, string psValue, string psFile)
        {
            try
            {
                return KernelFunctions.WritePrivateProfileString(psSection, psKey, psValue, psFile);
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }

            List<string> lines = File.Exists(psFile) ? new List<string>(File.ReadAllLines(psFile, Encoding.Default)) : new List<string>();
            int sectionStart, sectionEnd;
            FindSection(lines, psSection, out sectionStart, out sectionEnd);

            if (psKey == null)
            {
                // A null key removes the whole section.
                if (sectionStart >= 0)
                    lines.RemoveRange(sectionStart, sectionEnd - sectionStart);
            }
            else
            {
                int keyLine = sectionStart < 0 ? -1 : FindKey(lines, sectionStart + 1, sectionEnd, psKey);
                if (psValue == null)
                {
                    // A null value removes the key.
                    if (keyLine >= 0)
                        lines.RemoveAt(keyLine);
                }
                else if (keyLine >= 0)
                {
                    lines[keyLine] = psKey + "=" + psValue;
                }
                else if (sectionStart >= 0)
                {
                    // Placed after the section's last non-blank line.
                    int insertAt = sectionEnd;
                    while (insertAt > sectionStart + 1 && lines[insertAt - 1].Trim().Length == 0)
                        insertAt--;
                    lines.Insert(insertAt, psKey + "=" + psValue);
                }
                else
                {
                    lines.Add("[" + psSection + "]");
                    lines.Add(psKey + "=" + psValue);
                }
            }

            File.WriteAllLines(psFile, lines.ToArray(), Encoding.Default);
            return 1;
        }

        public static int GetPrivateProfileString(string psSection, string psKey,
            string psDefault, IntPtr lpReturnedString, int piBufferLen, string psFile)
        {
            try
            {
                return KernelFunctions.GetPrivateProfileString(psSection, psKey, psDefault, lpReturnedString, piBufferLen, psFile);
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }

            List<string> lines = File.Exists(psFile) ? new List<string>(File.ReadAllLines(psFile, Encoding.Default)) : new List<string>();
            List<string> names = new List<string>();

            if (psSection == null)
            {
                // All section names.
                foreach (string line in lines)
                {
                    string trimmed = line.Trim();
                    if (trimmed.StartsWith("[") && trimmed.IndexOf(']') > 0)
                        names.Add(trimmed.Substring(1, trimmed.IndexOf(']') - 1).Trim());
                }
                return CopyList(names, lpReturnedString, piBufferLen);
            }

            int sectionStart, sectionEnd;
            FindSection(lines, psSection, out sectionStart, out sectionEnd);

            if (psKey == null)
            {
                // All key names of the section.
                for (int i = sectionStart + 1; sectionStart >= 0 && i < sectionEnd; i++)
                {
                    int equals = lines[i].IndexOf('=');
                    if (equals > 0 && !IsComment(lines[i]))
                        names.Add(lines[i].Substring(0, equals).Trim());
                }
                return CopyList(names, lpReturnedString, piBufferLen);
            }

            int keyLine = sectionStart < 0 ? -1 : FindKey(lines, sectionStart + 1, sectionEnd, psKey);
            string value = psDefault ?? "";
            if (keyLine >= 0)
            {
                value = lines[keyLine].Substring(lines[keyLine].IndexOf('=') + 1).Trim();
                // Surrounding quotes are removed, as Windows does.
                if (value.Length > 1 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                    value = value.Substring(1, value.Length - 2);
            }
            return CopyString(value, lpReturnedString, piBufferLen);
        }

        public static int GetPrivateProfileSection(string psSection,
              IntPtr lpReturnedString, int piBufferLen, string psFile)
        {
            try
            {
                return KernelFunctions.GetPrivateProfileSection(psSection, lpReturnedString, piBufferLen, psFile);
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }

            List<string> lines = File.Exists(psFile) ? new List<string>(File.ReadAllLines(psFile, Encoding.Default)) : new List<string>();
            int sectionStart, sectionEnd;
            FindSection(lines, psSection, out sectionStart, out sectionEnd);

            List<string> entries = new List<string>();
            for (int i = sectionStart + 1; sectionStart >= 0 && i < sectionEnd; i++)
            {
                if (lines[i].Trim().Length > 0 && !IsComment(lines[i]))
                    entries.Add(lines[i].Trim());
            }
            return CopyList(entries, lpReturnedString, piBufferLen);
        }

        static bool IsComment(string line)
        {
            return line.TrimStart().StartsWith(";");
        }

        /// <summary>
        /// The section's header line and the line after its last line (-1, -1 when absent).
        /// </summary>
        static void FindSection(List<string> lines, string section, out int start, out int end)
        {
            start = -1;
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string trimmed = lines[i].Trim();
                if (!trimmed.StartsWith("["))
                    continue;
                if (start >= 0)
                {
                    end = i;
                    return;
                }
                int close = trimmed.IndexOf(']');
                if (close > 0 && String.Equals(trimmed.Substring(1, close - 1).Trim(), section, StringComparison.OrdinalIgnoreCase))
                    start = i;
            }
            if (start >= 0)
                end = lines.Count;
        }

        static int FindKey(List<string> lines, int from, int to, string key)
        {
            for (int i = from; i < to; i++)
            {
                int equals = lines[i].IndexOf('=');
                if (equals > 0 && !IsComment(lines[i]) && String.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Writes one string and its '\0', cut to fit; returns the characters written before the
        /// '\0'.
        /// </summary>
        static int CopyString(string value, IntPtr buffer, int size)
        {
            if (size <= 0)
                return 0;
            int count = Math.Min(value.Length, size - 1);
            for (int i = 0; i < count; i++)
                Marshal.WriteByte(buffer, i, (byte)(value[i] < 256 ? value[i] : '?'));
            Marshal.WriteByte(buffer, count, 0);
            return count;
        }

        /// <summary>
        /// Writes "a\0b\0\0". When it does not fit, the result is cut and size - 2 returned.
        /// </summary>
        static int CopyList(List<string> items, IntPtr buffer, int size)
        {
            if (size < 2)
                return 0;
            StringBuilder joined = new StringBuilder();
            foreach (string item in items)
                joined.Append(item).Append('\0');
            if (items.Count == 0)
                joined.Append('\0');
            joined.Append('\0');

            bool truncated = joined.Length > size;
            int count = Math.Min(joined.Length, size);
            for (int i = 0; i < count; i++)
                Marshal.WriteByte(buffer, i, (byte)(joined[i] < 256 ? joined[i] : '?'));
            if (truncated)
            {
                Marshal.WriteByte(buffer, size - 2, 0);
                Marshal.WriteByte(buffer, size - 1, 0);
                return size - 2;
            }
            return items.Count == 0 ? 0 : joined.Length - 1;
        }
    }
}
