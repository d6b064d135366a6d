using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;

using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.SmartParts
{
    /// <summary>
    /// Sets up a widget to handle displaying the Reboot N Second Delay.
    /// </summary>
    [SmartPart]
    [DesignerCategory("Form")]
    public partial class RestartPrompt : SubWindowBorderForm
    {
        /// <summary>
        /// These 15-second defaults apply only to the parameterless constructor. The overload
        /// replaces both values.
        /// </summary>
        private int m_secondsUntilRestart = 15;
        private int m_totalSecondsUntilRestart = 15;

        /// <summary>
        /// The main constructor that calls InitializeComponent and sets up event handlers.
        /// </summary>
        public RestartPrompt()
        {
            InitializeComponent();
            AcceptButton = buttonRestart;
            CancelButton = buttonCancel;
            buttonRestart.Focus();

            // Ticks every 1000 ms. The timer is started here in the constructor, before the
            // overload sets its own values.
            timer1.Interval = 1000;
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Start();

            this.BackColor = Constants.ColorConstants.Background;
            this.ForeColor = Constants.ColorConstants.Foreground;
            buttonCancel.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
            buttonRestart.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
        } // ~RestartPrompt

        #region Event Handling
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Decrementing through the setter clamps at zero and refreshes the display. Reaching
            // zero closes with OK, the same result as pressing Restart.
            this.SecondsUntilRestart--;
            if (this.SecondsUntilRestart <= 0)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        } // ~timer1_Tick
        #endregion Event Handling

        #region Public Properties
        /// <summary>
        /// Sets up a constructor for RestartPromt that sets the displayed reason or operation
        /// to do a restart. Finally it also needs the number of seconds till restart for the
        /// progress bar and the countdown clock.
        /// </summary>
        public RestartPrompt(string restartReason, int secondsUntilRestart) : this()
        {
            this.RestartReason = restartReason;
			// Total and remaining are set equal so the progress bar starts empty.
			this.m_totalSecondsUntilRestart = secondsUntilRestart;
			this.m_secondsUntilRestart = secondsUntilRestart;
			this.RefreshRestartUIElements();
		} // ~RestartPrompt

        /// <summary>
        /// Gets or sets a string reason for restarting the system. Typically, this would look like,
        /// "Restarting the client in order to apply content updates".
        /// </summary>
        public string RestartReason
        {
            get
            {
                return labelRestartReason.Text;
            }
            set
            {
                this.labelRestartReason.Text = value;
            }
        } // ~RestartReason

        /// <summary>
        /// Gets or sets an integer value for the number of seconds until a restart will happen.
        /// </summary>
        public int TotalSecondsUntilRestart
        {
            get
            {
                return this.m_totalSecondsUntilRestart;
            }
            set
            {
                // Changing the total does not reset the remaining seconds. Only the bar range and
                // position are recomputed.
                this.m_totalSecondsUntilRestart = value;
                this.RefreshRestartUIElements();
            }
        } // ~TotalSecondsUntilRestart

        /// <summary>
        /// Gets or sets an integer value for the number of seconds, currently, till the restart.
        /// </summary>
        protected int SecondsUntilRestart
        {
            get
            {
                return this.m_secondsUntilRestart;
            }
            set
            {
                this.m_secondsUntilRestart = value;

                // Clamp to zero
                if (this.m_secondsUntilRestart < 0)
                {
                    this.m_secondsUntilRestart = 0;
                }

                this.RefreshRestartUIElements();
            }
        } // ~SecondsUntilRestart
        #endregion Public Properties

        #region UI Access
        /// <summary>
        /// Updates the progress bar and countdown clock for the restart.
        /// </summary>
        private void RefreshRestartUIElements()
        {
            // Setters may run off the UI thread, so the update is marshalled back before touching
            // controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.RefreshRestartUIElements));
                return;
            }

            this.labelRestartCountdown.Text = SR.RestartDialogCounterText(this.SecondsUntilRestart);
            this.progressBar1.PositionMin = 0;
            this.progressBar1.PositionMax = this.m_totalSecondsUntilRestart;
            // The bar shows elapsed seconds. For example, a total of 15 with 10 remaining gives
            // position 5 of 15.
            this.progressBar1.Value = (this.TotalSecondsUntilRestart - this.m_secondsUntilRestart);
        } // ~RefreshRestartUIElements
        #endregion UI Access

        #region User Feedback
        private void buttonRestart_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        } // ~buttonRestart_Click

        /// <summary>
        /// Nothing to do here. When the dialog is shown modally, the button's Cancel DialogResult
        /// closes it, and Escape maps here through CancelButton.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
        } // ~buttonCancel_Click
        #endregion
    }
}
