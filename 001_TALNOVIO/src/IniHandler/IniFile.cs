using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;

namespace IniHandler
{
    /// <summary>
    /// Holds access to the static kernel32.dll functions that enable access to INI files
    /// </summary>
    abstract class KernelFunctions
    {
        /// <summary>
        /// No CharSet is given, so strings marshal as ANSI and returned buffers hold one byte per
        /// character. SetLastError lets Marshal.GetLastWin32Error report why a call returned 0.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern int WritePrivateProfileString(string psSection, string psKey, string psValue, string psFile);

        [DllImport("kernel32", SetLastError = true)]
        public static extern int GetPrivateProfileString(string psSection, string psKey,
            string psDefault, IntPtr lpReturnedString, int piBufferLen, string psFile);


        [DllImport("kernel32", SetLastError = true)]
        public static extern int GetPrivateProfileSection(string psSection,
              IntPtr lpReturnedString, int piBufferLen,   string psFile);
    }

    /// <summary>
    /// Handles a specific sections key value pairs
    /// </summary>
    public class IniSection
    {
        private string m_SectionName;

        private List<IniKeyValues> m_KeyValuesList = new List<IniKeyValues>();
        
        /// <summary>
        /// Each entry is split at its first '=', so "a=b=c" gives key "a" and value "b=c". Entries
        /// without '=' are skipped.
        /// </summary>
        public IniSection(string sName, string[] KeyValues)
        {
            m_SectionName = sName;
            
            foreach(string sKeyValue in KeyValues)
            {
                int equalsPosition = sKeyValue.IndexOf('=');
                if (equalsPosition < 0)
                    continue;
                string sKey = sKeyValue.Remove(equalsPosition);
                string sValue = sKeyValue.Remove(0, equalsPosition+1);
                m_KeyValuesList.Add(new IniKeyValues(sKey, sValue));
            }
        }

        /// <summary>
        /// Key and value matching is ordinal and case-sensitive.
        /// </summary>
        public bool DoesKeyExist(string sKey)
        {
            foreach(IniKeyValues curKeyValues in m_KeyValuesList)
            {
                if (curKeyValues.m_key == sKey)
                    return true;
            }
            
            return false;
        }

        public bool DoesValueExist(string sValue)
        {
            foreach (IniKeyValues curKeyValues in m_KeyValuesList)
            {
                if (curKeyValues.m_value == sValue)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A missing key and an empty value both give "", so use DoesKeyExist to tell them apart.
        /// </summary>
        public string GetValue(string sKey)
        {
            foreach (IniKeyValues curKeyValues in m_KeyValuesList)
            {
                if (curKeyValues.m_key == sKey)
                    return curKeyValues.m_value;
            }

            return "";
        }

        public string SectionName
        {
            get { return m_SectionName; }
        }

        private class IniKeyValues
        {
            public IniKeyValues(string key, string value)
            {
                m_key = key;
                m_value = value;
            }

            public string m_key;
            public string m_value;
        }
    }

    /// <summary>
    /// Handles access to INI files
    /// </summary>
    public class IniHandler
    {
        private string lsIniFilename;
        private int liBufferLen = 255;

        public IniHandler(string psIniFilename)
        {
            lsIniFilename = psIniFilename;
        }
        /// <summary>Path to operated INI file</summary>
        public string IniFile
        {
            get { return lsIniFilename; }
            set { lsIniFilename = value; }
        }

        /// <summary>
        /// Gets an entire section (including all properties)
        /// </summary>
        public IniSection GetSection(string Section)
        {
            // Returns null when the file is missing, when the section is absent or empty, or when
            // the section would not fit in the buffer.
            string[] returnedStrings;
            if (GetPrivateProfileSection(Section, out returnedStrings, lsIniFilename))
            {
                IniSection sec = new IniSection(Section, returnedStrings);
                return sec;
            }

            return null;
        }

        /// <summary>Maximum buffer length for reading from INI file</summary>
        public int BufferLen
        {
            get { return liBufferLen; }
            set
            {
                if (value > 32767)	// 32767 characters is limit for Win95 and greater
                    liBufferLen = 32767;
                else
                    liBufferLen = value;
            }
        }

        /// <summary>
        /// Reads a string value.
        /// </summary>
        /// <param name="psSection">Section to read from</param>
        /// <param name="psKey">Key name to read</param>
        /// <param name="psDefault">Default string</param>
        /// <returns>Returned value as string</returns>
        public string ReadValue(string psSection, string psKey, string psDefault)
        {
            // A single key read yields one string, so element 0 is either the value or the
            // default.
            return z_GetString(psSection, psKey, psDefault)[0];
        }

        /// <summary>
        /// Reads a string value with an empty default.
        /// </summary>
        /// <param name="psSection">Section to read from</param>
        /// <param name="psKey">Key name to read</param>
        /// <returns>Returned value as string</returns>
        public string ReadValue(string psSection, string psKey)
        {
            return z_GetString(psSection, psKey, "")[0];
        }

        /// <summary>
        /// Writes a new value to INI file
        /// </summary>
        /// <param name="psSection">Section to write to</param>
        /// <param name="psKey">Key name to be written</param>
        /// <param name="psValue">Value to be written</param>
        /// <exception cref="Win32Exception">If Windows could not open the file</exception>
        public void WriteValue(string psSection, string psKey, string psValue)
        {
            // The call returns 0 on failure. The error code must be read right after it, before
            // another API call can replace it.
            if (ProfileFunctions.WritePrivateProfileString(psSection, psKey, psValue, lsIniFilename) == 0)
                throw (new Win32Exception(Marshal.GetLastWin32Error()));
        }

        /// <summary>
        /// Removes the specified value from the INI file
        /// </summary>
        /// <param name="psSection">Section from where to delete value</param>
        /// <param name="psKey">Key to be deleted</param>
        /// <exception cref="Win32Exception">If Windows could not open the file</exception>
        public void RemoveValue(string psSection, string psKey)
        {
            // A null value deletes the key rather than writing an empty one.
            if (ProfileFunctions.WritePrivateProfileString(psSection, psKey, null, lsIniFilename) == 0)
                throw (new Win32Exception(Marshal.GetLastWin32Error()));
        }

        /// <summary>
        /// Reads all values of the given section
        /// </summary>
        /// <param name="psSection">Section name to read from</param>
        /// <returns>String array with all values</returns>
        public string[] ReadValues(string psSection)
        {
            // When nothing is found, this returns a one-element array holding null, not an empty
            // array.
            return z_GetString(psSection, null, null);
        }

        /// <summary>
        /// Reads all sections from the INI file
        /// </summary>
        /// <returns>Array of string specifying available sections in INI file</returns>
        public string[] ReadSections()
        {
            return z_GetString(null, null, null);
        }

        /// <summary>
        /// Removes the section from INI file including all values in that section
        /// </summary>
        /// <param name="psSection">Section to remove from</param>
        /// <exception cref="Win32Exception">If Windows could not open the file</exception>
        public void RemoveSection(string psSection)
        {
            // A null key deletes the whole section along with all its keys.
            if (ProfileFunctions.WritePrivateProfileString(psSection, null, null, lsIniFilename) == 0)
                throw (new Win32Exception(Marshal.GetLastWin32Error()));
        }

        /// <summary>
        /// Retrieves a value from IniFile
        /// </summary>
        /// <param name="psSection">Section to read from</param>
        /// <param name="psKey">Key in section to read from</param>
        /// <param name="psDefault">Default value in case of any problem</param>
        private string[] z_GetString(string psSection, string psKey, string psDefault)
        {
            string[] returnedStrings;
            if (GetPrivateProfileString(psSection, psKey, psDefault, out returnedStrings, lsIniFilename))
            {
                return returnedStrings;
            }

            // no strings were found. Return the default
            return new string[] { psDefault };
        }

        private bool GetPrivateProfileSection(string section, out string[] returnedStrings, string filename)
        {
            returnedStrings = null;
            // A missing file is reported as no data without calling the API.
            if (!File.Exists(z_ResolvePath(filename)))
                return false;

            const int SIZE = 32767;
            // The buffer is freed on both return paths below, and any new exit must free it too.
            IntPtr buffer = Marshal.AllocCoTaskMem(SIZE);
            int bytesreturned = ProfileFunctions.GetPrivateProfileSection(section, buffer, SIZE, filename);

            // SIZE - 2 signals a truncated result, so a partial result is treated as not found. A
            // return of 0 means nothing was returned.
            if (bytesreturned == (SIZE - 2) || bytesreturned == 0)
            {
                Marshal.FreeCoTaskMem(buffer);
                return false;
            }

            StringBuilder returnedString = new StringBuilder(bytesreturned);
            
            // Each byte becomes one char directly, with no code-page decoding.
            for (int i = 0; i < bytesreturned; i++)
            {
                returnedString.Append((char)Marshal.ReadByte(buffer + i));
            }

            Marshal.FreeCoTaskMem(buffer);

            string tempString = returnedString.ToString();

            // The count excludes the final terminator and leaves one trailing separator. Example:
            // "a\0b\0\0" returns 4, giving "a\0b\0", which is trimmed to "a\0b" and split into
            // ["a", "b"].
            if (tempString.EndsWith("\0"))
                tempString = tempString.Substring(0, tempString.Length - 1);

            returnedStrings = tempString.Split('\0');

            return true;
            
        }

        /// <summary>
        /// A null section lists section names, and a null key lists the key names of the section.
        /// </summary>
        private bool GetPrivateProfileString(string section, string key, string defaultValue, out string[] returnedStrings, string filename)
        {
            returnedStrings = null;
            if (!File.Exists(z_ResolvePath(filename)))
                return false;

            const int SIZE = 32767;
            IntPtr buffer = Marshal.AllocCoTaskMem(SIZE);
            int bytesreturned = ProfileFunctions.GetPrivateProfileString(section, key, defaultValue, buffer, SIZE, filename);

            if (bytesreturned == (SIZE - 2) || bytesreturned == 0)
            {
                Marshal.FreeCoTaskMem(buffer);
                return false;
            }

            StringBuilder returnedString = new StringBuilder(bytesreturned);

            for (int i = 0; i < bytesreturned; i++)
            {
                returnedString.Append((char)Marshal.ReadByte(buffer + i));
            }

            Marshal.FreeCoTaskMem(buffer);

            string tempString = returnedString.ToString();

            // A single key read has no trailing separator, so the split yields one element.
            if (tempString.EndsWith("\0"))
                tempString = tempString.Substring(0, tempString.Length- 1);
            
            returnedStrings = tempString.Split('\0');

            return true;

        }

        /// <summary>
        /// A name without a full path is looked up in the Windows directory, as the API does.
        /// </summary>
        private static string z_ResolvePath(string filename)
        {
            if (filename == null || Path.IsPathRooted(filename))
                return filename;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), filename);
        }

    }
}
