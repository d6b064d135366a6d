/*
 * Checks DirectX prerequisites by inspecting files on disk. GetDirectXVersion reads the file
 * version of d3d9.dll in the system folder and sorts it into one of three BaseDirectXVersion
 * values against a fixed threshold. DoesD3DFileExist looks for a named file first in the system
 * folder and then in an optional app install folder. Every outcome is logged.
 */
using System;
using System.IO;
using System.Management;
using TALNOVIO.Utilities;


namespace TALNOVIO.Launcher
{
    internal static class SystemRequirementsUtilities
    { 
        /// <summary>
        /// The parsed threshold and the string constant below hold the same version text and must
        /// be kept in step.
        /// </summary>
        public static readonly Version D3D9cVersion = VersionUtilities.CreateFullVersion("5.03.0001.0904");
        public const string D3D9cVersionString = "5.03.0001.0904";

        public static string D3D9DllFilename
        {
            get
            {
                // Rebuilt from the system folder on each access.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "d3d9.dll");
            }
        }

        public static BaseDirectXVersion GetDirectXVersion()
        {
            FileVersionAccessor d3d9dllAccessor = new FileVersionAccessor(D3D9DllFilename, null);

            Version d3d9dllVersion = d3d9dllAccessor.GetVersion(false);

            // A null version means no version could be read and maps to Unknown. Anything compared
            // lower than the threshold maps to VPre90c. An equal or higher version maps to
            // V90cOrHigher.
            if (d3d9dllVersion == null)
            {
                Logging.Logger.LogInformation("Checking DirectX Version : Unknown - perhaps the file didn't exist? : " + D3D9DllFilename);
                return BaseDirectXVersion.Unknown;
            }
            else if (d3d9dllVersion < D3D9cVersion)
            {
                Logging.Logger.LogInformation("Checking DirectX Version : Pre9.0c (" + D3D9DllFilename + " - " + d3d9dllVersion.ToString() + ")");
                return BaseDirectXVersion.VPre90c;
            }
            else
            {
                Logging.Logger.LogInformation("Checking DirectX Version : 9.0c Or Higher (" + D3D9DllFilename + " - " + d3d9dllVersion.ToString() + ")");
                return BaseDirectXVersion.V90cOrHigher;
            }
        }

        public static bool DoesD3DFileExist(String filename, String appInstallFolder)
        {
            String filenameOnly = null;
            // A rooted path is reduced to its file name, so its directory is ignored. For example,
            // C:\x\foo.dll is looked up as foo.dll in the system folder and then in the app
            // folder. A relative name is used as given.
            if (!Path.IsPathRooted(filename))
            {
                filenameOnly = filename;
            }
            else
            {
                filenameOnly = Path.GetFileName(filename);
            }

            bool exists = File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), filenameOnly));
            if (!exists)
            {
                // A null or empty app folder skips the second lookup and gives false.
                if (!String.IsNullOrEmpty(appInstallFolder))
                {
                    bool exists2 = File.Exists(Path.Combine(appInstallFolder, filenameOnly));
                    Logging.Logger.LogInformation("Checking for D3D file: " + filename + ". Couldn't find in the system folder. Exists in the app folder? (" + appInstallFolder + ") : " + exists2.ToString());
                    return exists2;
                }
                else
                {
                    Logging.Logger.LogInformation("Checking for D3D file: " + filename + ". Couldn't find in the system folder and had no app folder to check.");
                    return false;
                }
            }
            else
            {
                Logging.Logger.LogInformation("Checking for D3D file: " + filename + ". It exists in the system folder.");
                return true;
            }
        }
    }
}
