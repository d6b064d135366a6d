using System.ComponentModel;
using System.Windows.Forms;
using DotNetSkin.SkinControls;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Warns before launch that DirectX is older than the game needs. OK updates DirectX, Ignore
	/// launches anyway and Cancel does not launch. ShouldShowAgain is false once the user ticks the
	/// box to stop the warning.
	/// </summary>
	[DesignerCategory("Form")]
	public class DirectXWarningForm : SubWindowBorderForm
	{
		private IContainer components;

		private Panel panel1;

		private Label labelText;

		private CheckBox checkBoxDontShowAgain;

		private ButtonPanel buttonPanel1;

		private SkinButton buttonUpdate;

		private SkinButton buttonIgnore;

		private SkinButton buttonCancel;

		public DirectXWarningForm(string gameDisplayName)
		{
			this.InitializeComponent();
			this.labelText.Text = SR.DirectXIsOutOfDateMessage(gameDisplayName);
			// This runs after InitializeComponent, which creates these buttons.
			foreach (SkinButton button in new SkinButton[] { this.buttonUpdate, this.buttonIgnore, this.buttonCancel })
			{
				button.setButtonSkinImage(Properties.Resources.ButtonImage);
				button.ForeColor = System.Drawing.Color.White;
			}
		}

		public bool ShouldShowAgain
		{
			get { return !this.checkBoxDontShowAgain.Checked; }
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it may be null.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Fill panel is added before the Bottom button panel, so it docks last and fills only
		/// the space above the buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelText = new System.Windows.Forms.Label();
			this.checkBoxDontShowAgain = new System.Windows.Forms.CheckBox();
			this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
			this.buttonUpdate = new DotNetSkin.SkinControls.SkinButton();
			this.buttonIgnore = new DotNetSkin.SkinControls.SkinButton();
			this.buttonCancel = new DotNetSkin.SkinControls.SkinButton();
			this.panel1.SuspendLayout();
			this.buttonPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.labelText);
			this.panel1.Controls.Add(this.checkBoxDontShowAgain);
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
			// checkBoxDontShowAgain
			// 
			this.checkBoxDontShowAgain.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.checkBoxDontShowAgain.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.checkBoxDontShowAgain.Name = "checkBoxDontShowAgain";
			this.checkBoxDontShowAgain.Size = new System.Drawing.Size(356, 24);
			this.checkBoxDontShowAgain.TabIndex = 3;
			this.checkBoxDontShowAgain.Text = "Do not show this warning again";
			// 
			// buttonPanel1
			// 
			this.buttonPanel1.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
			this.buttonPanel1.Controls.Add(this.buttonUpdate);
			this.buttonPanel1.Controls.Add(this.buttonIgnore);
			this.buttonPanel1.Controls.Add(this.buttonCancel);
			this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel1.Name = "buttonPanel1";
			this.buttonPanel1.RoundCorner = true;
			this.buttonPanel1.Size = new System.Drawing.Size(380, 40);
			this.buttonPanel1.UseBackground = true;
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.BackColor = System.Drawing.Color.Transparent;
			this.buttonUpdate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonUpdate.Location = new System.Drawing.Point(94, 8);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(88, 24);
			this.buttonUpdate.TabIndex = 0;
			this.buttonUpdate.Text = SR.ButtonGenericOK;
			this.buttonUpdate.UseVisualStyleBackColor = false;
			// 
			// buttonIgnore
			// 
			this.buttonIgnore.BackColor = System.Drawing.Color.Transparent;
			this.buttonIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.buttonIgnore.Location = new System.Drawing.Point(188, 8);
			this.buttonIgnore.Name = "buttonIgnore";
			this.buttonIgnore.Size = new System.Drawing.Size(88, 24);
			this.buttonIgnore.TabIndex = 1;
			this.buttonIgnore.Text = SR.ButtonGenericIgnore;
			this.buttonIgnore.UseVisualStyleBackColor = false;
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
			// DirectXWarningForm
			// 
			this.AcceptButton = this.buttonUpdate;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = Properties.Resources.BackgroundGradientDarker;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(380, 180);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DirectXWarningForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = SR.GenericWindowCaption;
			this.panel1.ResumeLayout(false);
			this.buttonPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
