using System;
using System.Windows.Forms;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.WorkItems.Properties
{
    /// <summary>
    /// The versions part of the properties dialog for a patchable game: the installed and the
    /// latest version, and a link to the patch notes.
    /// </summary>
    public class VersionsDisplay : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label m_localVersionCaption;
        private Label m_localVersionLabel;
        private Label m_serverVersionCaption;
        private Label m_serverVersionLabel;
        private LinkLabel m_patchNotesLink;
        private ToolTip m_toolTip;

        public event EventHandler ViewPatchNotesClicked;

        public VersionsDisplay()
        {
            InitializeComponent();
            // These texts come from SR and are set after InitializeComponent builds the controls.
            // The two captions keep the fixed English text given there.
            m_patchNotesLink.Text = SR.GameControlLastUpdatedPatchNotesString;
            // The tooltip is owned by components, so Dispose releases it along with the container.
            m_toolTip.SetToolTip(m_serverVersionLabel, SR.PropertiesServerVersionTooltip);
        }

        public string LocalVersionText
        {
            get { return m_localVersionLabel.Text; }
            set { m_localVersionLabel.Text = value; }
        }

        public string ServerVersionText
        {
            get { return m_serverVersionLabel.Text; }
            set { m_serverVersionLabel.Text = value; }
        }

        public bool PatchNotesLinkVisible
        {
            // Reading Visible returns false while the control itself is not shown, even after true
            // was set.
            get { return m_patchNotesLink.Visible; }
            set { m_patchNotesLink.Visible = value; }
        }

        private void m_patchNotesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Raised with this control as sender and empty args; the link's click args are not
            // passed on.
            if (ViewPatchNotesClicked != null)
            {
                ViewPatchNotesClicked(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_localVersionCaption = new System.Windows.Forms.Label();
            this.m_localVersionLabel = new System.Windows.Forms.Label();
            this.m_serverVersionCaption = new System.Windows.Forms.Label();
            this.m_serverVersionLabel = new System.Windows.Forms.Label();
            this.m_patchNotesLink = new System.Windows.Forms.LinkLabel();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_localVersionCaption
            // 
            this.m_localVersionCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_localVersionCaption.Location = new System.Drawing.Point(0, 20);
            this.m_localVersionCaption.Name = "m_localVersionCaption";
            this.m_localVersionCaption.Size = new System.Drawing.Size(110, 18);
            this.m_localVersionCaption.Text = "Installed version:";
            // 
            // m_localVersionLabel
            // 
            this.m_localVersionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_localVersionLabel.Location = new System.Drawing.Point(115, 20);
            this.m_localVersionLabel.Name = "m_localVersionLabel";
            this.m_localVersionLabel.Size = new System.Drawing.Size(150, 18);
            // 
            // m_serverVersionCaption
            // 
            this.m_serverVersionCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_serverVersionCaption.Location = new System.Drawing.Point(0, 40);
            this.m_serverVersionCaption.Name = "m_serverVersionCaption";
            this.m_serverVersionCaption.Size = new System.Drawing.Size(110, 18);
            this.m_serverVersionCaption.Text = "Latest version:";
            // 
            // m_serverVersionLabel
            // 
            this.m_serverVersionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_serverVersionLabel.Location = new System.Drawing.Point(115, 40);
            this.m_serverVersionLabel.Name = "m_serverVersionLabel";
            this.m_serverVersionLabel.Size = new System.Drawing.Size(150, 18);
            // 
            // m_patchNotesLink
            // 
            this.m_patchNotesLink.Location = new System.Drawing.Point(0, 62);
            this.m_patchNotesLink.Name = "m_patchNotesLink";
            this.m_patchNotesLink.Size = new System.Drawing.Size(265, 18);
            this.m_patchNotesLink.TabIndex = 0;
            this.m_patchNotesLink.TabStop = true;
            this.m_patchNotesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_patchNotesLink_LinkClicked);
            // 
            // VersionsDisplay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_localVersionCaption);
            this.Controls.Add(this.m_localVersionLabel);
            this.Controls.Add(this.m_serverVersionCaption);
            this.Controls.Add(this.m_serverVersionLabel);
            this.Controls.Add(this.m_patchNotesLink);
            this.Name = "VersionsDisplay";
            this.Size = new System.Drawing.Size(270, 82);
            this.ResumeLayout(false);
        }
    }
}
