using System.ComponentModel;
using System.Windows.Forms;
using DotNetSkin.SkinControls;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Asks whether to restart the launcher now. Restart now closes the dialog with
	/// DialogResult.OK and later with Cancel; the reason shown can be replaced with ChangeLabel.
	/// </summary>
	[DesignerCategory("Form")]
	public class SettingsRestartPrompt : SubWindowBorderForm
	{
		private IContainer components;

		private Panel panel1;

		private Label labelRestartReason;

		private ButtonPanel buttonPanel1;

		private SkinButton buttonRestartNow;

		private SkinButton buttonRestartLater;

		public SettingsRestartPrompt()
		{
			// The buttons exist only after InitializeComponent, so the skin image and the white
			// text are applied here rather than in the designer code.
			this.InitializeComponent();
			this.buttonRestartNow.setButtonSkinImage(Properties.Resources.ButtonImage);
			this.buttonRestartNow.ForeColor = System.Drawing.Color.White;
			this.buttonRestartLater.setButtonSkinImage(Properties.Resources.ButtonImage);
			this.buttonRestartLater.ForeColor = System.Drawing.Color.White;
		}

		/// <summary>
		/// Replaces the reason shown above the buttons.
		/// </summary>
		public void ChangeLabel(string restartReason)
		{
			this.labelRestartReason.Text = restartReason;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelRestartReason = new System.Windows.Forms.Label();
			this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
			this.buttonRestartNow = new DotNetSkin.SkinControls.SkinButton();
			this.buttonRestartLater = new DotNetSkin.SkinControls.SkinButton();
			this.panel1.SuspendLayout();
			this.buttonPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.labelRestartReason);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(12);
			// 
			// labelRestartReason
			// 
			this.labelRestartReason.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelRestartReason.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.labelRestartReason.Name = "labelRestartReason";
			this.labelRestartReason.Text = SR.RestartDialogDefaultReason;
			// 
			// buttonPanel1
			// 
			this.buttonPanel1.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
			this.buttonPanel1.Controls.Add(this.buttonRestartNow);
			this.buttonPanel1.Controls.Add(this.buttonRestartLater);
			this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel1.Name = "buttonPanel1";
			this.buttonPanel1.RoundCorner = true;
			this.buttonPanel1.Size = new System.Drawing.Size(360, 40);
			this.buttonPanel1.UseBackground = true;
			// 
			// buttonRestartNow
			// 
			this.buttonRestartNow.BackColor = System.Drawing.Color.Transparent;
			this.buttonRestartNow.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonRestartNow.Location = new System.Drawing.Point(168, 8);
			this.buttonRestartNow.Name = "buttonRestartNow";
			this.buttonRestartNow.Size = new System.Drawing.Size(88, 24);
			this.buttonRestartNow.TabIndex = 0;
			this.buttonRestartNow.Text = SR.ButtonGenericOK;
			this.buttonRestartNow.UseVisualStyleBackColor = false;
			// 
			// buttonRestartLater
			// 
			this.buttonRestartLater.BackColor = System.Drawing.Color.Transparent;
			this.buttonRestartLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonRestartLater.Location = new System.Drawing.Point(262, 8);
			this.buttonRestartLater.Name = "buttonRestartLater";
			this.buttonRestartLater.Size = new System.Drawing.Size(88, 24);
			this.buttonRestartLater.TabIndex = 1;
			this.buttonRestartLater.Text = SR.ButtonGenericCancel;
			this.buttonRestartLater.UseVisualStyleBackColor = false;
			// 
			// SettingsRestartPrompt
			// 
			this.AcceptButton = this.buttonRestartNow;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = Properties.Resources.BackgroundGradientDarker;
			this.CancelButton = this.buttonRestartLater;
			this.ClientSize = new System.Drawing.Size(360, 150);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsRestartPrompt";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = SR.GenericWindowCaption;
			this.panel1.ResumeLayout(false);
			this.buttonPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
