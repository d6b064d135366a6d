using System;
using System.Windows.Forms;
using TALNOVIO.Utilities.Resources;

namespace TALNOVIO.Utilities
{
    public static class ErrorUtilities
    {
        public static void DisplayError(string errorString)
        {
            DisplayError(errorString, null, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        public static void DisplayError(string generalErrorString, string detailErrorString)
        {
            DisplayError(generalErrorString, detailErrorString, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        public static void DisplayError(string generalErrorString, System.Windows.Forms.MessageBoxIcon icon)
        {
            DisplayError(generalErrorString, null, icon);
        }

        /// <summary>
        /// In a console process the text goes to standard error. Otherwise a modal dialog is shown.
        /// A null detail string is skipped on the console but still passed to the dialog.
        /// </summary>
        public static void DisplayError(string generalErrorString, string detailErrorString, System.Windows.Forms.MessageBoxIcon icon)
        {
            if (SystemUtilities.IsConsole())
            {
                Console.Error.WriteLine(generalErrorString);
                if (detailErrorString != null)
                {
                    Console.Error.WriteLine(detailErrorString);
                }
            }
            else
            {
                try
                {
                    DisplayErrorForm displayErrorDialog = new DisplayErrorForm();
                    displayErrorDialog.Text = SR.GenericErrorDialogTitle;
                    displayErrorDialog.SetGeneralErrorText(generalErrorString);
                    displayErrorDialog.SetDetailErrorText(detailErrorString);
                    displayErrorDialog.ShowDialog();
                }
                catch
                {
                    //An error occurred while attempting to display an error. This is
                    //probably because this is being executed from a dllimport that was called on windows context thread.
                }
            }
        }

        #region Common error handling methods exposed for developer

        /// <summary>
        /// Does the standard error output for any exceptions that we cannot incorporate
        /// into the exception class itself.
        /// </summary>
        /// <param name="e">Exception which occured.</param>
        /// <param name="showStackTrace">True if we should show the stack trace and error type.</param>
        /// <returns></returns>
        public static string GetExceptionString(Exception e, bool showStackTrace)
        {
            string errorMsg = "";

            if (showStackTrace)
            {
                errorMsg = e.ToString();
            }
            else
            {
                while (e != null)
                {
                    errorMsg += e.GetType().ToString() + ": " + e.Message + "\n";
                    e = e.InnerException;
                }
            }
            return errorMsg;
        }
        #endregion
    }
}
