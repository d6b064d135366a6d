/*
 * Turns exceptions into user-facing text and shows errors on the console or in a modal error form.
 * GetFriendlyExceptionInfo picks a friendly message by exception type and error id, while the
 * detail text is always the raw exception message. Every DisplayError overload ends in the
 * four-argument one, and GetExceptionString flattens an exception chain into text.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using TALNOVIO.Patcher;
using TALNOVIO.Downloaders;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Utilities;

using UnRarWrapper;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher
{
    static class LauncherErrorUtilities
    {
        /// <summary>
        /// The exception must not be null. A null matches neither type test, so it falls to the
        /// last branch, and reading Message throws NullReferenceException.
        /// </summary>
        public static void GetFriendlyExceptionInfo(out string friendlyMessage, out string detailedMessage, Exception exception)
        {
            // If I am a UserFriendlyException, just spit back the message
            if (exception is UserFriendlyException)
            {
                UserFriendlyException uex = exception as UserFriendlyException;
                if (uex != null)
                {
                    // Only a patch-server communication error gets a localized prefix, and the
                    // exception message is appended to it with no separator. Any other id uses the
                    // message unchanged.
                    switch (uex.ErrorId)
                    {
                        case ErrorTypeId.PatchServerCommunicationError:
                            friendlyMessage = Launcher.Resources.SR.ErrorPatchServerCommunication;
                            friendlyMessage += exception.Message;
                            break;
                        default:
                            friendlyMessage = exception.Message;
                            break;
                    }
                }
                else
                {
                    friendlyMessage = exception.Message;
                }
            }
            else if (exception is RarIOException)
            {
                // The write subclass is tested inside the RarIOException branch so that its error
                // id can choose a text for a full disk, an overlong path or an unknown write
                // failure. An id outside those three falls back to the raw message.
                if (exception is RarIOWriteException)
                {
                    WriteIOErrorID ioErrorId = ((RarIOWriteException)exception).ErrorID;
                    switch (ioErrorId)
                    {
                        case WriteIOErrorID.DiskSpace:
                            friendlyMessage = Launcher.Resources.SR.ErrorExtractingOutOfDiskSpace;
                            break;
                        case WriteIOErrorID.PathTooLong:
                            friendlyMessage = Launcher.Resources.SR.ErrorPatchPathTooLong;
                            break;
                        case WriteIOErrorID.Unknown:
                            friendlyMessage = Launcher.Resources.SR.ExceptionWinRarGenericWrite;
                            break;
                        default:
                            friendlyMessage = exception.Message;
                            break;
                    }
                }
                else
                {
                    // Other archive errors get the generic text, then a newline, then the raw
                    // message.
                    friendlyMessage = Launcher.Resources.SR.ExceptionWinRarGeneric;
                    friendlyMessage += "\n" + exception.Message;
                }
            }
            else
            {
                friendlyMessage = exception.Message;
            }
            detailedMessage = exception.Message;
        }

        public static void GetFriendlyStartupError()
        {
        }

        public static void DisplayError(string errorString)
        {
            // These overloads fill in no detail text and the Exclamation icon.
            DisplayError(errorString, (string)null, MessageBoxIcon.Exclamation);
        }
        public static void DisplayError(string generalErrorString, string detailErrorString)
        {
            DisplayError(generalErrorString, detailErrorString, MessageBoxIcon.Exclamation);
        }
        public static void DisplayError(string generalErrorString, MessageBoxIcon icon)
        {
            DisplayError(generalErrorString, null, icon);
        }
        public static void DisplayError(string generalErrorString, string detailErrorString, MessageBoxIcon icon)
        {
            // In console mode the general text, then any non-null detail, goes to standard error,
            // and no form is created.
            if(SystemUtilities.IsConsole())
            {
                Console.Error.WriteLine(generalErrorString);
                if (detailErrorString != null)
                {
                    Console.Error.WriteLine(detailErrorString);
                }
                return;
            }

            // Any exception while building or showing the modal form is swallowed, so the caller
            // cannot tell whether the error was displayed.
            try
            {
                LauncherErrorForm errorForm = new LauncherErrorForm();
                errorForm.Text = TALNOVIO.Launcher.Resources.SR.GenericErrorWindowTitle;
                errorForm.FriendlyText = generalErrorString;
                errorForm.DetailText = detailErrorString;
                errorForm.ShowDialog();
            }
            catch { /*couldn't show it*/ }
        }

        /// <summary>
        /// With showStackTrace, ToString gives the types, messages, inner exceptions and stack
        /// traces. Otherwise the loop walks the inner chain and writes one "Type: message" line per
        /// level, outermost first: an IOException wrapping a FormatException gives two lines. A
        /// null exception yields an empty string on that path but throws when showStackTrace is
        /// true.
        /// </summary>
        public static string GetExceptionString(Exception e, bool showStackTrace)
        {
            string errorMessage = "";
            if (showStackTrace)
            {
                errorMessage = e.ToString();
            }
            else
            {
                while (e != null)
                {
                    errorMessage += e.GetType().ToString() + ": " + e.Message + "\n";
                    e = e.InnerException;
                }
            }
            return errorMessage;
        }
    }
}
