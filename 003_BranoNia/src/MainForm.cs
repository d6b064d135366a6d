/*
 * Crash-report dialog. Setup fills in localized text for the chosen report type, starts a 100 ms
 * timer and sets the phase to Query. On each tick, DoTick copies the shared Progress state into
 * the text box and the two progress bars while holding a lock. Yes sets the phase to Sweeping and
 * No closes the form. For OnStartUp reports the form closes itself once the progress reports it
 * has swept, and closing the form stops the timer and drops it.
 */
namespace BranoNia {
using System;
using Microsoft.Win32;
using System.Windows.Forms;

public partial class MainForm : Form {

    /// <summary>
    /// This is the Windows Forms timer, so Tick runs on the UI thread and DoTick can update
    /// controls directly.
    /// </summary>
    private Timer m_timer;

    enum Phase { None,Query,Sweeping,Complete };
    public enum ReportType { OnStartUp, AfterApplicationRun, InternalError };

    private ReportType m_type = ReportType.AfterApplicationRun;
    private Phase m_phase;

    public string ApplicationName
    {
        get
        {
            return m_ApplicationName;
        }
        set
        {
            m_ApplicationName = value;
        }
    }
    private string m_ApplicationName = "appname";


    public ReportType Report {
        get {
            return m_type;
        }
        set {
            m_type=value;
        }
    }

    public MainForm() {
        InitializeComponent();
    }

    public void Setup()
    {

        // The null check keeps repeated Setup calls from starting a second timer.
        if(m_timer == null)
        {
            m_timer = new Timer();
            m_timer.Interval = 100;
            m_timer.Tick += this.OnTick;
            m_timer.Start();

        }

        this.Text = BranoNia.Resources.SR.WindowTitle;
        c_buttonNo.Text = BranoNia.Resources.SR.No;
        c_buttonYes.Text = BranoNia.Resources.SR.Yes;
        c_checkBoxRemember.Text = BranoNia.Resources.SR.RememberMyChoice;

        switch (Report)
        {
            case ReportType.AfterApplicationRun:
                c_labelHeader.Text = BranoNia.Resources.SR.CrashHeader(ApplicationName);
                c_lableDesc.Text = BranoNia.Resources.SR.CrashDescription(ApplicationName);
                c_labelPlease.Text = BranoNia.Resources.SR.PleaseSend;
                break;
            case ReportType.OnStartUp:
                c_labelHeader.Text = BranoNia.Resources.SR.CrashDetectedOnStartupHeader(ApplicationName);
                c_lableDesc.Text = BranoNia.Resources.SR.CrashDetectedOnStartupDescription(ApplicationName);
                c_labelPlease.Text = BranoNia.Resources.SR.PleaseSend;
                break;
            // Internal errors leave the "please send" line empty.
            case ReportType.InternalError:
                c_labelHeader.Text = BranoNia.Resources.SR.InternalErrorHeader(ApplicationName);
                c_lableDesc.Text = BranoNia.Resources.SR.InternalErrorDescription(ApplicationName);
                c_labelPlease.Text = "";
                break;
        }
        m_phase = Phase.Query;
        // The checkbox is hidden for every report type, so its handler only fires if other code
        // shows it again.
        c_checkBoxRemember.Visible = false;

    }

    private void c_buttonYes_Click(object sender, EventArgs e) {
        m_phase = Phase.Sweeping;
    }

    private void c_buttonNo_Click(object sender, EventArgs e)
    {
        m_phase = Phase.None;
        this.Close();
    }

    private void c_checkBoxRemember_CheckedChanged(object sender,EventArgs e) {

        CheckBox cb_remember = sender as CheckBox;
        if(cb_remember != null) {
            // The flag is stored as 1 when checked and 0 when unchecked.
            Program.SetRemeberFlag(cb_remember.Checked ? 1 : 0);
        }
    }


    public void DoTick() {

        Progress progress = Program.GetProgress();
        // The lock guards the Progress object, which is shared with whatever code fills it, while
        // several fields are read together.
        lock (progress)
        {
            foreach (string s in progress.reportList)
            {
                c_richTextBox.AppendText(s + System.Environment.NewLine);
            }
            // Clearing after appending means each report line is shown only once.
            progress.reportList.Clear();

            // ProgressBar throws if Value falls outside Minimum..Maximum, so an index of 0 or one
            // above its total is rejected.
            c_pbCurrent.Minimum = 1;
            c_pbCurrent.Maximum = progress.currentTotal;
            c_pbCurrent.Value = progress.currentIndex;

            c_pbProcess.Minimum = 1;
            c_pbProcess.Maximum = progress.processTotal;
            c_pbProcess.Value = progress.processIndex;

            if (!progress.sweeping)
            {
                // we're done sweeping, allow the OK button
                c_buttonYes.Enabled = true;
            }

            // Complete is only checked by OnTick, and only for startup reports.
            if (progress.swept)
            {
                m_phase = Phase.Complete;
            }

            // tell the user how we're doing whether we have progress ticks or not.
            // make the current progress still show only as busy
            if((progress.theDxDiag != null) && !progress.theDxDiag.IsComplete) {
                c_pbCurrent.Style = ProgressBarStyle.Marquee;
            } else {
                c_pbCurrent.Style = ProgressBarStyle.Blocks;
            }

        }
    }

    void OnTick(object aSender, EventArgs aArgs)
    {
        DoTick();

        Invalidate();
        Update();

        // Other report types stay open until the user closes the form.
        if (m_type == ReportType.OnStartUp)
        {
            if (m_phase == Phase.Complete)
            {
                Close();
            }
        }
    }

    void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        if (m_timer != null)
        {
            // Stopping the timer here keeps ticks from reaching a closing form.
            m_timer.Stop();
            m_timer = null;
        }
    }
}

}
