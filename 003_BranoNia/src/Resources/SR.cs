namespace BranoNia.Resources
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Strongly-typed and parameterized string resources.
    /// </summary>
    internal class SR
    {
        /// <summary>
        /// Null uses the thread's current UI culture for every lookup.
        /// </summary>
        internal static CultureInfo Culture
        {
            get
            {
                return SR.Keys.Culture;
            }
            set
            {
                SR.Keys.Culture = value;
            }
        }

        /// <summary>
        /// A string like "Access to '{0}' was denied"
        /// </summary>
        internal static string AccessWasDenied
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.AccessWasDenied);
            }
        }

        /// <summary>
        /// A string like "Build File List"
        /// </summary>
        internal static string BuildFileList
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.BuildFileList);
            }
        }

        /// <summary>
        /// A string like "Building manifest"
        /// </summary>
        internal static string BuildingManifest
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.BuildingManifest);
            }
        }

        /// <summary>
        /// A string like "Application {0} crashed.We're sorry for the inconvenience. Please help us improve {0} by sending a bug report to us. This information is only used to debug. You can uncheck this option in the Additional Information section below."
        /// </summary>
        internal static string CrashDescription(string appName)
        {
            // The resource text is passed through String.Format, so literal braces in it must be
            // doubled or the call throws FormatException.
            return SR.Keys.GetString(SR.Keys.CrashDescription, appName);
        }

        /// <summary>
        /// A string like "We're sorry for the inconvenience because {0} exited incorrectly last time. Please help us improve {0} by sending a bug report to us."
        /// </summary>
        internal static string CrashDetectedOnStartupDescription(string appName)
        {
            return SR.Keys.GetString(SR.Keys.CrashDetectedOnStartupDescription, appName);
        }

        /// <summary>
        /// A string like "Application {0} crashed in the last run"
        /// </summary>
        internal static string CrashDetectedOnStartupHeader(string appName)
        {
            return SR.Keys.GetString(SR.Keys.CrashDetectedOnStartupHeader, appName);
        }

        /// <summary>
        /// A string like "Application {0} terminated"
        /// </summary>
        internal static string CrashHeader(string appName)
        {
            return SR.Keys.GetString(SR.Keys.CrashHeader, appName);
        }

        /// <summary>
        /// A string like "Done"
        /// </summary>
        internal static string Done
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.Done);
            }
        }

        /// <summary>
        /// A string like "Failed to send. {0}"
        /// </summary>
        internal static string FailedToSend(string file)
        {
            return SR.Keys.GetString(SR.Keys.FailedToSend, file);
        }

        /// <summary>
        /// A string like "File {0} need to send not found"
        /// </summary>
        internal static string FileNotFound
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.FileNotFound);
            }
        }

        /// <summary>
        /// A string like "Gathering Data ..."
        /// </summary>
        internal static string GatheringData
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.GatheringData);
            }
        }

        /// <summary>
        /// A string like "HR == {0}  FAILED"
        /// </summary>
        internal static string HRFailed(string hr)
        {
            return SR.Keys.GetString(SR.Keys.HRFailed, hr);
        }

        /// <summary>
        /// A string like "Internal error of testclient"
        /// </summary>
        internal static string InternalError
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.InternalError);
            }
        }

        /// <summary>
        /// A string like "Application {0} cannot start due to an internal error. Please reinstall or report to us."
        /// </summary>
        internal static string InternalErrorDescription(string appName)
        {
            return SR.Keys.GetString(SR.Keys.InternalErrorDescription, appName);
        }

        /// <summary>
        /// A string like "Application {0} cannot start."
        /// </summary>
        internal static string InternalErrorHeader(string appName)
        {
            return SR.Keys.GetString(SR.Keys.InternalErrorHeader, appName);
        }

        /// <summary>
        /// A string like "No"
        /// </summary>
        internal static string No
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.No);
            }
        }

        /// <summary>
        /// A string like "Packing crash files"
        /// </summary>
        internal static string PackingFiles
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.PackingFiles);
            }
        }

        /// <summary>
        /// A string like "Please send"
        /// </summary>
        internal static string PleaseSend
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.PleaseSend);
            }
        }

        /// <summary>
        /// A string like "Always perform this action without asking me again"
        /// </summary>
        internal static string RememberMyChoice
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.RememberMyChoice);
            }
        }

        /// <summary>
        /// A string like "Sending files"
        /// </summary>
        internal static string SendingFiles
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.SendingFiles);
            }
        }

        /// <summary>
        /// A string like "Sent the crash report to us, thank you for helping."
        /// </summary>
        internal static string SentReport
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.SentReport);
            }
        }

        /// <summary>
        /// A string like "Sweep failed"
        /// </summary>
        internal static string SweepFailed
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.SweepFailed);
            }
        }

        /// <summary>
        /// A string like "Sending crash report"
        /// </summary>
        internal static string WindowTitle
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.WindowTitle);
            }
        }

        /// <summary>
        /// A string like "Yes"
        /// </summary>
        internal static string Yes
        {
            get
            {
                return SR.Keys.GetString(SR.Keys.Yes);
            }
        }

        /// <summary>
        /// Provides access to the resource keys
        /// </summary>
        internal class Keys
        {
            /// <summary>
            /// Reads resources whose base name comes from the SR type's full name,
            /// BranoNia.Resources.SR. Each constant below must match a key in that resource file
            /// exactly.
            /// </summary>
            static System.Resources.ResourceManager resourceManager = 
                new System.Resources.ResourceManager(typeof(SR));

            /// <summary>
            /// Null means the current UI culture is resolved at each lookup.
            /// </summary>
            static CultureInfo _culture = null;

            internal const string AccessWasDenied = "AccessWasDenied";
            internal const string BuildFileList = "BuildFileList";
            internal const string BuildingManifest = "BuildingManifest";
            internal const string CrashDescription = "CrashDescription";
            internal const string CrashDetectedOnStartupDescription = "CrashDetectedOnStartupDescription";
            internal const string CrashDetectedOnStartupHeader = "CrashDetectedOnStartupHeader";
            internal const string CrashHeader = "CrashHeader";
            internal const string Done = "Done";
            internal const string FailedToSend = "FailedToSend";
            internal const string FileNotFound = "FileNotFound";
            internal const string GatheringData = "GatheringData";
            internal const string HRFailed = "HRFailed";
            internal const string InternalError = "InternalError";
            internal const string InternalErrorDescription = "InternalErrorDescription";
            internal const string InternalErrorHeader = "InternalErrorHeader";
            internal const string No = "No";
            internal const string PackingFiles = "PackingFiles";
            internal const string PleaseSend = "PleaseSend";
            internal const string RememberMyChoice = "RememberMyChoice";
            internal const string SendingFiles = "SendingFiles";
            internal const string SentReport = "SentReport";
            internal const string SweepFailed = "SweepFailed";
            internal const string WindowTitle = "WindowTitle";
            internal const string Yes = "Yes";

            internal static CultureInfo Culture
            {
                get
                {
                    return _culture;
                }
                set
                {
                    _culture = value;
                }
            }

            /// <summary>
            /// Gets the resource values from the resource manager.
            /// </summary>
            internal static string GetString(string key)
            {
                // Returns null if the key is missing for this culture and all of its fallbacks.
                return resourceManager.GetString(key, _culture);
            }

            /// <summary>
            /// Retrieves the resource values from the resource manager, applying the specified arguments.
            /// </summary>
            internal static string GetString(string key, params object[] args)
            {
                // A missing key gives null here, and String.Format then throws
                // ArgumentNullException.
                string s = resourceManager.GetString(key, _culture);
                s = String.Format(s, args);
                return s;
            }
        }
    }
}
