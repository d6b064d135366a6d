using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BranoNia
{
    /// <summary>
    /// The Launcher class is responsible solely for launching a process
    /// and reporting back what the result of that is.
    /// </summary>
    class Launcher
    {
        #region constants
        public const int WINERROR_FILE_NOT_FOUND = 2;
        public const int WINERROR_ACCESS_DENIED = 5;
        #endregion

        #region Member Data
        private CommandLine m_commandLine;
        private int m_exitCode = 0;
        private List<string> m_errors = new List<string>();
        #endregion

        #region Properties
        public string[] Errors
        {
            get
            {
                return m_errors.ToArray();
            }
        }

        public int ErrorCode
        {
            get
            {
                return m_exitCode;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// called after the constructor, this is a good place to
        /// perform all the one-time only allocations
        /// </summary>
        /// <param name="aCL">A cl.</param>
        /// <returns></returns>
        public bool Setup(CommandLine aCL)
        {
            // Setup only succeeds when the target is an existing file path; otherwise
            // m_commandLine stays null and Execute returns false.
            if (System.IO.File.Exists(aCL.TargetApplication))
            {
                m_commandLine = aCL;
                return true;
            }

            return false;
        }

        /// <summary>
        /// the execute function provided here is a passthrough for
        /// starting a process/application with the parameters
        /// passed in
        /// </summary>
        /// <param name="anArgumentList">An argument list.</param>
        /// <returns></returns>
        public bool Execute(string anArgumentList)
        {
            if (m_commandLine == null)
            {
                return false;
            }

            try
            {
                // only the arguments following the /TargetApplication=<whatever> argument
                // are passed on to the target application
                bool TargetApplicationHit = false;
                string NewArgumentList = string.Empty;

                // Only tokens after the target option are forwarded; tokens before it are dropped.
                // The result keeps a trailing space.
                foreach (string theToken in anArgumentList.Split(' '))
                {
                    if (TargetApplicationHit)
                    {
                        NewArgumentList += theToken + " ";
                    }
                    else
                    {
                        string ToggedTheToken = theToken.ToLower();
                        // The match is case-insensitive and accepts both the long and short forms;
                        // a form using a space delimiter is not recognised.
                        if (ToggedTheToken.StartsWith("/targetapplication=") || ToggedTheToken.StartsWith("/ta="))
                        {
                            // this must be the /targetappliation segment of the command line
                            // all future data is intended for the command line.
                            TargetApplicationHit = true;
                        }
                    }
                }

                Process theLaunchedProcess = new Process();

                if (m_commandLine.WorkingFolder != string.Empty)
                {
                    theLaunchedProcess.StartInfo.WorkingDirectory = m_commandLine.WorkingFolder;
                }

                theLaunchedProcess.StartInfo.FileName = m_commandLine.TargetApplication;

                theLaunchedProcess.StartInfo.Arguments = NewArgumentList;  // originally passed parameter
                // UseShellExecute must be false for stderr redirection to be allowed.
                theLaunchedProcess.StartInfo.UseShellExecute = false;
                if (m_commandLine.UseStdErr)
                {
                    theLaunchedProcess.StartInfo.RedirectStandardError = true;
                    theLaunchedProcess.ErrorDataReceived += new DataReceivedEventHandler(this.OnErrorDataReceived);
                }

                if (theLaunchedProcess.Start())
                {
                    if (m_commandLine.UseStdErr)
                    {
                        // Asynchronous reading must start after Start, otherwise no
                        // ErrorDataReceived events fire.
                        theLaunchedProcess.BeginErrorReadLine();
                    }

                    // wait for the process to exit
                    theLaunchedProcess.WaitForExit();

                    // If Start returns false, m_exitCode stays 0.
                    m_exitCode = theLaunchedProcess.ExitCode;
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                // Launch failures store the Win32 error code as the exit code, so callers cannot
                // tell them apart from a real exit code.
                m_exitCode = e.NativeErrorCode;

                if (e.NativeErrorCode == WINERROR_FILE_NOT_FOUND)
                {
                    Program.Report(BranoNia.Resources.SR.FileNotFound + e.ToString());
                }
                else if (e.NativeErrorCode == WINERROR_ACCESS_DENIED)
                {
                    Program.Report(BranoNia.Resources.SR.AccessWasDenied + e.ToString());
                }
            }

            // The method returns true whenever m_commandLine is set; the outcome is carried by
            // ErrorCode and Errors.
            return true;
        }

        protected void OnErrorDataReceived(object aSender, System.Diagnostics.DataReceivedEventArgs aDataReceivedEventArgs)
        {
            if (!string.IsNullOrEmpty(aDataReceivedEventArgs.Data))
            {
                // Empty lines, and the null sent at end of stream, are not recorded.
                m_errors.Add(aDataReceivedEventArgs.Data);
            }
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="anError">An error.</param>
        public void AddError(string anError)
        {
            m_errors.Add(anError);
        }
        #endregion
    }
}
