/*
 * Last-chance handlers whose signatures match Application.ThreadException for UI-thread errors and
 * AppDomain.UnhandledException for all others. Every step sits in its own try block, so a failure
 * while logging or showing an error cannot escape the handler. The UI-thread path logs, then shows
 * the launcher error window, and if that window throws it falls back to a plain message box. The
 * AppDomain path shows the window only when the runtime reports that the process is terminating.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using TALNOVIO.Logging;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher
{
    class CustomExceptionHandler
    {
        /// <summary>  
        /// Handle exceptions thrown from apps running on the main thread.  
        /// </summary>  
        public void AppThreadExceptionHandler(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                Logger.LogAndSwallowException(t.Exception);
            }
            catch { }

            try
            {
                // If the error window itself throws, the catch below logs that second exception
                // and then tries a simpler message box.
                ShowUnhandledExceptionDialog(t.Exception);
            }
            catch (Exception ex)
            {
                try
                {
                    Logger.LogAndSwallowException(ex);
                }
                catch { }

                try
                {
                    // Shows t.Exception, the original error, rather than ex, so the user sees what
                    // first went wrong; a failure here is dropped.
                    LauncherMessageBox.Show(SR.GenericErrorWindowText(t.Exception.ToString()), SR.GenericErrorWindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch { }
            }
        }  
        
        /// <summary>  
        /// Catches unhandled exceptions that have bubbled up to the event and logs them. 
        /// </summary>  
        public void AppUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs eventArgs)
        {
            try
            {
                // ExceptionObject need not be an Exception; in that case the as cast yields null,
                // and null is what reaches the logger.
                Logger.LogAndSwallowException(eventArgs.ExceptionObject as Exception);
            }
            catch (Exception) {}

            try
            {
                // IsTerminating is true when the process will end after this handler returns, so
                // the dialog is the user's last notice.
                if (eventArgs.IsTerminating)
                {
                    ShowUnhandledExceptionDialog(eventArgs.ExceptionObject as Exception);
                }

                Logger.LogAndSwallowException(eventArgs.ExceptionObject as Exception);
            }
            catch (Exception ex)
            {
                try
                {
                    Logger.LogAndSwallowException(ex);
                }
                catch { }
            }
        }

        private void ShowUnhandledExceptionDialog(Exception e) 
        {
            LauncherErrorUtilities.DisplayError(LauncherErrorUtilities.GetExceptionString(e, false));
        }

    }
}
