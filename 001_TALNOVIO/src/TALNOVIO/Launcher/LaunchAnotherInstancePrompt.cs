using System.ComponentModel;
using System.Windows.Forms;
using DotNetSkin.SkinControls;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Asked when a game is already running: Yes switches to the running copy, No starts another
	/// one, and Cancel does neither.
	/// </summary>
	[DesignerCategory("Form")]
	public class LaunchAnotherInstancePrompt : SubWindowBorderForm
	{
		private IContainer components;

		private Panel panel1;

		private Label labelText;

		private ButtonPanel buttonPanel1;

		private SkinButton buttonYes;

		private SkinButton buttonNo;

		private SkinButton buttonCancel;

		/// <summary>
		/// The dialog result comes from the buttons: Yes, No or Cancel. Enter picks Yes, and Escape
		/// picks Cancel.
		/// </summary>
		public LaunchAnotherInstancePrompt(string gameDisplayName)
		{
			this.InitializeComponent();
			this.Text = SR.AnotherInstanceAlreadyRunningCaption(gameDisplayName);
			this.labelText.Text = SR.AnotherInstanceAlreadyRunningText(gameDisplayName);
			// The skin image and white text are applied after InitializeComponent, which sets
			// neither on these buttons.
			foreach (SkinButton button in new SkinButton[] { this.buttonYes, this.buttonNo, this.buttonCancel })
			{
				button.setButtonSkinImage(Properties.Resources.ButtonImage);
				button.ForeColor = System.Drawing.Color.White;
			}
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
			this.labelText = new System.Windows.Forms.Label();
			this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
			this.buttonYes = new DotNetSkin.SkinControls.SkinButton();
			this.buttonNo = new DotNetSkin.SkinControls.SkinButton();
			this.buttonCancel = new DotNetSkin.SkinControls.SkinButton();
			this.panel1.SuspendLayout();
			this.buttonPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.labelText);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(12);
			// 
			// labelText
			// 
			this.labelText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelText.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.labelText.Name = "labelText";
			// 
			// buttonPanel1
			// 
			this.buttonPanel1.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
			this.buttonPanel1.Controls.Add(this.buttonYes);
			this.buttonPanel1.Controls.Add(this.buttonNo);
			this.buttonPanel1.Controls.Add(this.buttonCancel);
			this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel1.Name = "buttonPanel1";
			this.buttonPanel1.RoundCorner = true;
			this.buttonPanel1.Size = new System.Drawing.Size(380, 40);
			this.buttonPanel1.UseBackground = true;
			// 
			// buttonYes
			// 
			this.buttonYes.BackColor = System.Drawing.Color.Transparent;
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(94, 8);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(88, 24);
			this.buttonYes.TabIndex = 0;
			this.buttonYes.Text = SR.ButtonGenericYes;
			this.buttonYes.UseVisualStyleBackColor = false;
			// 
			// buttonNo
			// 
			this.buttonNo.BackColor = System.Drawing.Color.Transparent;
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(188, 8);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(88, 24);
			this.buttonNo.TabIndex = 1;
			this.buttonNo.Text = SR.ButtonGenericNo;
			this.buttonNo.UseVisualStyleBackColor = false;
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(282, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = SR.ButtonGenericCancel;
			this.buttonCancel.UseVisualStyleBackColor = false;
			// 
			// LaunchAnotherInstancePrompt
			// 
			this.AcceptButton = this.buttonYes;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = Properties.Resources.BackgroundGradientDarker;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(380, 150);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LaunchAnotherInstancePrompt";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.panel1.ResumeLayout(false);
			this.buttonPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
