/*
 * Gets the full path of the current process's executable from kernel32. GetModuleHandle with a
 * null name returns that executable's handle, and GetModuleFileName copies its path into a buffer.
 * Returns null if either call fails.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace XmlPreprocess
{
    abstract class Utils
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        protected static extern IntPtr GetModuleHandle(IntPtr ModuleName);

        [DllImport("kernel32.dll", SetLastError = true)]
        protected static extern int GetModuleFileName(IntPtr hModule, StringBuilder ModuleName, int cch); 


        public static string GetModuleName()
        {
            string file_name = null;

            IntPtr module_handle = GetModuleHandle(IntPtr.Zero);

            if (IntPtr.Zero != module_handle)
            {
                // Longer paths are truncated to fit the 255-character buffer.
                StringBuilder sb = new StringBuilder(255);
                if (0 != GetModuleFileName(module_handle, sb, sb.Capacity))
                {
                    file_name = sb.ToString();
                }

            }
            return file_name;
        }
    }
}
