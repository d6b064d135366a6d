using System.Windows.Forms;

namespace TALNOVIO.Launcher.WorkItems.Properties
{
    /// <summary>
    /// The versions part of the properties dialog for a game the launcher does not update: it only
    /// says so.
    /// </summary>
    public class VersionsNotPatchable : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The message is fixed English text set in InitializeComponent; nothing exposes it for
        /// change.
        /// </summary>
        private Label m_notPatchableLabel;

        public VersionsNotPatchable()
        {
            InitializeComponent();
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
            this.m_notPatchableLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_notPatchableLabel
            // 
            this.m_notPatchableLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_notPatchableLabel.Location = new System.Drawing.Point(0, 20);
            this.m_notPatchableLabel.Name = "m_notPatchableLabel";
            this.m_notPatchableLabel.Size = new System.Drawing.Size(265, 36);
            this.m_notPatchableLabel.Text = "This game is not updated by the launcher.";
            // 
            // VersionsNotPatchable
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_notPatchableLabel);
            this.Name = "VersionsNotPatchable";
            this.Size = new System.Drawing.Size(270, 60);
            this.ResumeLayout(false);
        }
    }
}
