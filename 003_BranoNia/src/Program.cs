/*
 * Entry point and coordinator of the crash reporter. Main parses the command line, shows the form
 * in OnStartUp mode when crash files from an earlier run are found, then launches the target
 * through Launcher and, if files appear again afterwards, shows the form in AfterApplicationRun
 * mode. Clicking Yes runs SweepFiles on a worker thread, which packs files through Sweeper and
 * uploads the archive with FTPSender. Clicking No cleans the files up. All parts share one static
 * Progress object, locked while messages and counters change, which the form reads through
 * GetProgress.
 */
using System;
using System.Net;
using System.Windows.Forms;
using BranoNia.Resources;

namespace BranoNia
{
    static class Program
    {
        #region Static Member Variables

        /// <summary>
        /// Shared state for the UI thread and the sweep thread; it also serves as the lock object,
        /// and Main replaces it after the start-up form closes.
        /// </summary>
        static private Progress s_Progress = new Progress();
        /// <summary>
        /// Null whenever no form is open; OnDestroyed clears it so that ShowForm can open a new
        /// one.
        /// </summary>
        static private MainForm s_MainForm = null;

        #endregion

        #region Entry

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            MainForm.ReportType  aFatalReport = MainForm.ReportType.InternalError;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            CommandLine aCommandLine = new CommandLine();

            // On a parse failure the parser's exception text is shown in an InternalError form,
            // and the target application is never launched.
            if (!aCommandLine.ParseArgs(Environment.CommandLine))
            {
                Program.Report(aCommandLine.m_ExceptionString);
                ShowForm(aFatalReport);
                return;
            }
            
            
            // update the progress info
            s_Progress.theCommandLine = aCommandLine;
            

            Sweeper.Info anInfoBlock;

            // Files already present before launching mean that the previous run left a crash
            // behind.
            if (Sweeper.BuildFileList(aCommandLine, out anInfoBlock))
            {
                s_Progress.theSweeper = new Sweeper(anInfoBlock);

                // show form at before lauching, user may not send report
                ShowForm(MainForm.ReportType.OnStartUp);

                // ShowForm has returned by now because Application.Run blocks until the form
                // closes; resetting the form and progress lets the post-run pass start fresh, and
                // the command line is put back because later steps read it from s_Progress.
                s_MainForm = null;
                s_Progress = new Progress();
                s_Progress.theCommandLine = aCommandLine;
            }
            
            // launch the game
            RunTargetApplication();
        }

        /// <summary>
        /// Application.Run blocks until the form closes, and the call does nothing if a form is
        /// already open.
        /// </summary>
        static private void ShowForm( MainForm.ReportType aType )
        {
            if ( s_MainForm == null )
            {
                s_MainForm = new MainForm();
                s_MainForm.c_buttonYes.Click += OnYes;
                s_MainForm.c_buttonNo.Click += OnNo;
                s_MainForm.HandleDestroyed += OnDestroyed;
                if (s_Progress.theCommandLine != null)
                {
                    // DecodeName reverses XML name escaping, so "My_x0020_Game" is shown as "My
                    // Game".
                    s_MainForm.ApplicationName = System.Xml.XmlConvert.DecodeName(s_Progress.theCommandLine.ApplicationName);
                }
                s_MainForm.Report = aType;
                s_MainForm.Setup();
                Application.Run(s_MainForm);
            }
        }

        /// <summary>
        /// Returns without launching when Setup fails, and shows a form only if Execute returns
        /// true and crash files are found afterwards.
        /// </summary>
        static private void RunTargetApplication()
        {

            Launcher aLauncher = new Launcher();


            if (aLauncher.Setup(s_Progress.theCommandLine) == false)
            {
                return;
            }

            // application ran, look for crash files
            if (aLauncher.Execute(Environment.CommandLine) == true)
            {
                // The crash is detected by rebuilding the file list from the dump folder after the
                // target exits.
                s_Progress.theSweeper = DetectCrash(s_Progress.theCommandLine, aLauncher);

                // no files to sweep
                if (s_Progress.theSweeper == null)
                {
                    return;
                }

                // Stored so that SweepFiles can pass the launcher, and its collected error text,
                // to Sweeper.Sweep.
                s_Progress.theLauncher = aLauncher;
                // show form after launching
                ShowForm(MainForm.ReportType.AfterApplicationRun);
            }
        }

        /// <summary>
        /// Returns null when BuildFileList finds nothing, which RunTargetApplication treats as "no
        /// crash".
        /// </summary>
        static private Sweeper DetectCrash( CommandLine aCommandLine, Launcher aLauncher )
        {    
            // build files list
            Sweeper.Info anInfoBlock;
            if (Sweeper.BuildFileList(aCommandLine, out anInfoBlock))
            {
                return new Sweeper(anInfoBlock);
            }

            return null;
        }

        #endregion

        #region Update Progress

        /// <summary>
        /// A negative index advances the counter by one, and a negative total leaves it unchanged;
        /// UpdateProcess(1, 5) followed by UpdateProcess(-1, -1) gives index 2 of 5.
        /// </summary>
        static public void UpdateProcess( int processIndex, int processTotal )
        {
            lock (s_Progress)
            {
                if (processIndex < 0)
                {
                    // update incremently
                    ++s_Progress.processIndex;
                }
                else
                {
                    s_Progress.processIndex = processIndex;
                }

                if (processTotal >= 0)
                {
                    s_Progress.processTotal = processTotal;
                }
            }
        }

        /// <summary>
        /// Same rules as UpdateProcess, but for the inner progress pair; UpdateCurrent(1, 3)
        /// followed by (-1, -1) gives 2 of 3.
        /// </summary>
        static public void UpdateCurrent(int currentIndex, int currentTotal)
        {
            lock (s_Progress)
            {
                if (currentIndex < 0)
                {
                    // update incremently
                    ++s_Progress.currentIndex;
                }
                else
                {
                    s_Progress.currentIndex = currentIndex;
                }

                if (currentTotal >= 0)
                {
                    s_Progress.currentTotal = currentTotal;
                }
            }
        }

        #endregion

        #region Collect Files

        /// <summary>
        /// Runs on the worker thread started by OnYes; it reads its inputs from s_Progress, so
        /// OnYes must have filled theSweeper and theCommandLine first.
        /// </summary>
        static private void SweepFiles()
        {
            // process and update progress text
            Sweeper     aCollector = s_Progress.theSweeper; 
            CommandLine aCommandLine = s_Progress.theCommandLine;
            Launcher    aLauncher = s_Progress.theLauncher;
            
            // On failure the message is reported, but ShowForm only opens a form when none is
            // currently open.
            if (aCollector.Sweep(aCommandLine, aLauncher) == false)
            {
                Program.Report(SR.SweepFailed);
                ShowForm(MainForm.ReportType.InternalError);
                s_Progress.sweeping = false;
                return;
            }

            // send
            FTPSender aSender = new FTPSender();
            if (aSender != null)
            {
                Uri aUri = null;
                // "host:2121" is split into host "host" with port 2121, while a plain "host" gets
                // the FTP default port 21.
                string[] server_port = aCommandLine.CrashServer.Split(':');
                if (server_port != null && server_port.Length > 1)
                {
                    int aPort = Convert.ToInt32(server_port[1]);
                    aUri = aSender.CreateUri(server_port[0], aPort, aCommandLine.CrashUn, aCommandLine.CrashPw);
                }
                else if (server_port.Length > 0)
                {
                    aUri = aSender.CreateUri(server_port[0], 21, aCommandLine.CrashUn, aCommandLine.CrashPw);
                }
                else
                {
                    return;
                }

                bool aDialClosed = false;
                string anErrorString = "";

                try
                {
                    // SendFileTo returning true marks a completed upload; only then is the local
                    // archive deleted.
                    aDialClosed = aSender.SendFileTo(aUri, aCollector.ReportFileName, aCommandLine.CrashFolder);
                    if (aDialClosed == true)
                    {
                        // update the process bar
                        Program.Report(SR.SentReport);
                        Program.UpdateProcess(-1, -1);
                        s_Progress.sweeping = false;
                        // swept becomes true only if the local archive could be deleted.
                        s_Progress.swept = DeleteFile(aCollector.ReportFileName);
                    }
                }
                catch (WebException e)
                {
                    // A WebException whose status is Success still counts as sent, but in that
                    // case the thank-you message and the archive deletion are skipped.
                    aDialClosed = (e.Status == WebExceptionStatus.Success);
                    anErrorString = "(" + e.Status.ToString() + ")";
                }

                // After a failed send, swept is set to true so that the next Yes click closes the
                // form, and the progress moves one more step.
                if (aDialClosed == false)
                {
                    if (string.IsNullOrEmpty(anErrorString))
                    {
                        Program.Report(SR.FailedToSend(aCollector.ReportFileName));
                    }
                    else
                    {
                        Program.Report(SR.FailedToSend(anErrorString));
                    }
                    s_Progress.swept = true;
                    Program.UpdateProcess(-1, -1);
                }
            }


            // cleanup
            s_Progress.sweeping = false;
        }

        #endregion

        #region Buttons Handlers

        // "Send" button clicked
        static private void OnYes(object sender, EventArgs args)
        {
            // The first click starts the sweep; once swept is true, the same button closes the
            // form.
            if (s_MainForm == null)
            {
                return;
            }

            if (s_Progress.swept == false)
            {
                // The buttons are disabled straight away so that a second click cannot start
                // another worker thread while sweeping.
                s_MainForm.c_buttonYes.Text = SR.Done;
                s_MainForm.c_buttonYes.Enabled = false;
                s_MainForm.c_buttonNo.Enabled = false;
                s_MainForm.c_checkBoxRemember.Enabled = false;

                s_Progress.sweeping = true;
                // Seeds the counters so that the form shows step 2 of 5 and sub-step 2 of 3 before
                // the worker reports.
                Program.UpdateProcess(1, 5);
                Program.Report(SR.GatheringData);
                Program.UpdateProcess(-1, -1);
                Program.UpdateCurrent(1, 3);
                Program.UpdateCurrent(-1, -1);

                // Forces a repaint on the UI thread before the worker starts, because the handler
                // keeps the UI thread busy until it returns.
                s_MainForm.DoTick();
                s_MainForm.Update();

                System.Threading.Thread aThread = new System.Threading.Thread(new System.Threading.ThreadStart(SweepFiles));
                aThread.Start();

                // DxDiag gathering starts on the UI thread and runs alongside the sweep thread.
                s_Progress.theDxDiag = new DxDiag();
                s_Progress.theDxDiag.GatherStart();
            }
            else
            {
                s_MainForm.Close();
            }
        }
        // "Don't Send" button clicked

        static private void OnNo(object sender, EventArgs args)
        {
            // Does nothing without a parsed command line; otherwise Sweeper.Clean moves user files
            // back and deletes the other collected files.
            lock (s_Progress)
            {
                if (s_Progress.theCommandLine == null)
                {
                    return;
                }

                if (s_Progress.theSweeper != null)
                {
                    s_Progress.theSweeper.Clean();
                }
            }
        }


        /// <summary>
        /// Clearing the reference lets a later ShowForm open a new form, and makes OnYes ignore
        /// clicks after the form is gone.
        /// </summary>
        static private void OnDestroyed(object sender, EventArgs args)
        {
            if (s_MainForm != null)
            {
                // Only close once
                s_MainForm = null;
            }
        }

        /// <summary>
        /// Stored under the lock because the form and the worker thread both use s_Progress; the
        /// default in Progress is -1.
        /// </summary>
        static public void SetRemeberFlag(int aFlag)
        {
            lock (s_Progress)
            {
                s_Progress.rememberSetting = aFlag;
            }
        }

        #endregion

        // Helpers

        static public void Report(string aReport)
        {
            // Locked because both the UI thread and the sweep thread append messages.
            lock (s_Progress)
            {
                s_Progress.reportList.Add(aReport);
            }
        }

        /// <summary>
        /// Returns false and records the exception text instead of throwing.
        /// </summary>
        static public bool DeleteFile(string aFilename)
        {
            try
            {
                System.IO.File.Delete(aFilename);
                return true;
            }
            catch (SystemException e)
            {
                Program.Report(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the live shared instance rather than a copy; writers change its fields under
        /// lock(s_Progress).
        /// </summary>
        static public Progress GetProgress()
        {
            return s_Progress;
        }

    }
}
