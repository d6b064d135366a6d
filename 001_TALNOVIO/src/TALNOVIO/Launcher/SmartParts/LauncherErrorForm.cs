using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.SmartParts
{
    /// <summary>
    /// LauncherErrorForm class
    /// Dialog that shows a startup error with an optional code and details
    /// </summary>
    [DesignerCategory("Form")]
    public partial class LauncherErrorForm : SubWindowBorderForm
    {
        private bool m_detailsVisible;
        private int m_errorCode;
        private bool m_forceExit;

        /// <summary>
        /// Constructor
        /// </summary>
        public LauncherErrorForm()
        {
            InitializeComponent();

            this.ForeColor = Constants.ColorConstants.Foreground;

            DetailButton.setButtonSkinImage(Properties.Resources.ButtonImage);
            OKbutton.setButtonSkinImage(Properties.Resources.ButtonImage);
            ExitButton.setButtonSkinImage(Properties.Resources.ButtonImage);

            // The button stays hidden until DetailText receives text that differs from
            // FriendlyText.
            DetailButton.Visible = false;

            FriendlyText = Resources.SR.ErrorStartupGenericFriendly;
            this.Text = Resources.SR.GenericErrorWindowHeadline;
            HeadlineText = Resources.SR.GenericErrorWindowHeadline;

            OKbutton.Text = Resources.SR.ButtonGenericOK;
            ExitButton.Text = Resources.SR.ButtonGenericExit;
            DetailButton.Text = Resources.SR.ButtonGenericShowDetails;

            // m_forceExit is still false here, so OK starts visible until ForceExit is set.
            OKbutton.Visible = !m_forceExit;
            CodeLabel.Visible = false;
            panelDetail.Visible = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Round the lowest visible panel's bottom right corner
            if (m_detailsVisible)
            {
                LauncherUtilities.RoundBottomRightRegion(panelBottom, 1);
                LauncherUtilities.RoundBottomRightRegion(panelDetail, 48);
                return;
            }

            LauncherUtilities.RoundBottomRightRegion(panelBottom, 48);
        }

        /// <summary>
        /// Sets or gets the headline text
        /// </summary>
        public string HeadlineText
        {
            get { return HeadlineLabel.Text; }
            set { HeadlineLabel.Text = value; }
        }

        /// <summary>
        /// Sets or gets the user friendly error text
        /// </summary>
        public string FriendlyText
        {
            get { return friendlyTextBox.Text; }
            set { friendlyTextBox.Text = value; }
        }

        /// <summary>
        /// Sets or gets the detailed error text
        /// The details button is only shown when the details differ from the friendly text
        /// </summary>
        public string DetailText
        {
            get { return DetailBox.Text; }
            set
            {
                // A null value, or one equal to FriendlyText, is ignored and leaves the earlier
                // details in place. Set FriendlyText first, since the comparison uses its current
                // value.
                if (value != null && value != FriendlyText)
                {
                    DetailBox.Text = value;
                    DetailButton.Visible = true;
                }
            }
        }

        /// <summary>
        /// Sets or gets the error code shown in the dialog
        /// </summary>
        public int ErrorCode
        {
            get { return m_errorCode; }
            set
            {
                CodeLabel.Text = Resources.SR.ErrorStartupCode(value);
                m_errorCode = value;
                // Setting any code, including 0, makes the label visible.
                CodeLabel.Visible = true;
            }
        }

        /// <summary>
        /// Sets or gets whether the user must exit the launcher
        /// </summary>
        public bool ForceExit
        {
            get { return m_forceExit; }
            set
            {
                m_forceExit = value;
                OKbutton.Visible = !m_forceExit;
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // The process ends immediately. The Cancel DialogResult set in the designer never
            // reaches the caller.
            Environment.Exit(0);
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and returns OK to ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void DetailButton_Click(object sender, EventArgs e)
        {
            if (m_detailsVisible)
            {
                m_detailsVisible = false;
                DetailButton.Text = Resources.SR.ButtonGenericShowDetails;
                panelDetail.Visible = false;
                // The heights are fixed pixel sizes tied to the designer layout. m_detailsVisible
                // is updated before Height, so the OnResize that follows rounds the correct panel.
                this.Height = 302;
                return;
            }

            m_detailsVisible = true;
            DetailButton.Text = Resources.SR.ButtonGenericHideDetails;
            panelDetail.Visible = true;
            this.Height = 590;
        }
    }
}
