using System;
using System.Windows.Forms;

using TALNOVIO.NotificationBoxLib;

namespace TALNOVIO.Launcher.Notification
{
    /// <summary>
    /// The launcher's notification box: the launcher logo, a message shown as a link, and a close
    /// button. Clicking the link raises LinkClicked with the box as sender.
    /// </summary>
    public class DefaultNotificationBox : NotificationBox
    {
        private PictureBox _logoPictureBox;
        private PictureBox _closePictureBox;
        private LinkLabel _linkLabel;

        public event LinkLabelLinkClickedEventHandler LinkClicked;

        public DefaultNotificationBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The message; the whole text is the link.
        /// </summary>
        public string LinkText
        {
            get { return _linkLabel.Text; }
            set { _linkLabel.Text = value; }
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label's click args are passed on, but the sender is the box rather than the
            // inner label. With no subscriber, the click does nothing.
            if (LinkClicked != null)
                LinkClicked(this, e);
        }

        private void closePictureBox_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void closePictureBox_MouseEnter(object sender, EventArgs e)
        {
            _closePictureBox.Image = Properties.Resources.NotificationCloseButton_Over;
        }

        private void closePictureBox_MouseLeave(object sender, EventArgs e)
        {
            _closePictureBox.Image = Properties.Resources.NotificationCloseButton;
        }

        /// <summary>
        /// Nothing restores the normal image on mouse up. The click closes the box, and MouseLeave
        /// restores the image if the press ends elsewhere.
        /// </summary>
        private void closePictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            _closePictureBox.Image = Properties.Resources.NotificationCloseButton_Down;
        }

        private void InitializeComponent()
        {
            this._logoPictureBox = new System.Windows.Forms.PictureBox();
            this._closePictureBox = new System.Windows.Forms.PictureBox();
            this._linkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._closePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _logoPictureBox
            // 
            this._logoPictureBox.BackColor = System.Drawing.Color.Transparent;
            this._logoPictureBox.Image = Properties.Resources.NotificationNcLogo;
            this._logoPictureBox.Location = new System.Drawing.Point(8, 8);
            this._logoPictureBox.Name = "_logoPictureBox";
            this._logoPictureBox.Size = new System.Drawing.Size(48, 48);
            this._logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._logoPictureBox.TabStop = false;
            // 
            // _closePictureBox
            // 
            this._closePictureBox.BackColor = System.Drawing.Color.Transparent;
            this._closePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this._closePictureBox.Image = Properties.Resources.NotificationCloseButton;
            this._closePictureBox.Location = new System.Drawing.Point(215, 6);
            this._closePictureBox.Name = "_closePictureBox";
            this._closePictureBox.Size = new System.Drawing.Size(16, 16);
            this._closePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._closePictureBox.TabStop = false;
            this._closePictureBox.Click += new System.EventHandler(this.closePictureBox_Click);
            this._closePictureBox.MouseEnter += new System.EventHandler(this.closePictureBox_MouseEnter);
            this._closePictureBox.MouseLeave += new System.EventHandler(this.closePictureBox_MouseLeave);
            this._closePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closePictureBox_MouseDown);
            // 
            // _linkLabel
            // 
            this._linkLabel.BackColor = System.Drawing.Color.Transparent;
            this._linkLabel.LinkColor = System.Drawing.Color.White;
            this._linkLabel.ActiveLinkColor = System.Drawing.Color.White;
            this._linkLabel.Location = new System.Drawing.Point(64, 24);
            this._linkLabel.Name = "_linkLabel";
            this._linkLabel.Size = new System.Drawing.Size(165, 71);
            this._linkLabel.TabIndex = 0;
            this._linkLabel.TabStop = true;
            this._linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // DefaultNotificationBox
            // 
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this._linkLabel);
            this.Controls.Add(this._closePictureBox);
            this.Controls.Add(this._logoPictureBox);
            this.Name = "DefaultNotificationBox";
            ((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._closePictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
