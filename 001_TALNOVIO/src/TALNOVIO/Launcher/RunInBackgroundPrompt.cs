/*
 * Asks whether to keep the launcher running in the background, as a two-button dialog. The
 * run-in-background button returns DialogResult.Yes and the exit button returns No, both set in
 * the designer code.
 */
using System.Windows.Forms;
using DotNetSkin.SkinControls;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.Properties;
using System.ComponentModel;

namespace TALNOVIO.Launcher
{
	[DesignerCategory("Form")]
	public class RunInBackgroundPrompt : SubWindowBorderForm
	{
		private IContainer components;

		private SkinButton m_runInBackgroundButton;

		private ButtonPanel buttonPanel1;

		private SkinButton m_exitLauncherButton;

		private Panel panel1;

		private Label label1;

		private Label label2;

		public RunInBackgroundPrompt()
		{
			this.InitializeComponent();
			// The skin image and white text are applied after InitializeComponent, because the
			// buttons exist only once it has run.
			this.m_runInBackgroundButton.setButtonSkinImage(Properties.Resources.ButtonImage);
			this.m_runInBackgroundButton.ForeColor = System.Drawing.Color.White;
			this.m_exitLauncherButton.setButtonSkinImage(Properties.Resources.ButtonImage);
			this.m_exitLauncherButton.ForeColor = System.Drawing.Color.White;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TALNOVIO.Launcher.RunInBackgroundPrompt));
			this.m_runInBackgroundButton = new DotNetSkin.SkinControls.SkinButton();
			this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
			this.m_exitLauncherButton = new DotNetSkin.SkinControls.SkinButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_runInBackgroundButton
			// 
			this.m_runInBackgroundButton.BackColor = System.Drawing.Color.Transparent;
			this.m_runInBackgroundButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			resources.ApplyResources(this.m_runInBackgroundButton, "m_runInBackgroundButton");
			this.m_runInBackgroundButton.Name = "m_runInBackgroundButton";
			this.m_runInBackgroundButton.UseVisualStyleBackColor = false;
			// 
			// buttonPanel1
			// 
			resources.ApplyResources(this.buttonPanel1, "buttonPanel1");
			this.buttonPanel1.Controls.Add(this.m_exitLauncherButton);
			this.buttonPanel1.Controls.Add(this.m_runInBackgroundButton);
			this.buttonPanel1.Name = "buttonPanel1";
			this.buttonPanel1.RoundCorner = true;
			this.buttonPanel1.UseBackground = true;
			// 
			// m_exitLauncherButton
			// 
			this.m_exitLauncherButton.BackColor = System.Drawing.Color.Transparent;
			this.m_exitLauncherButton.DialogResult = System.Windows.Forms.DialogResult.No;
			resources.ApplyResources(this.m_exitLauncherButton, "m_exitLauncherButton");
			this.m_exitLauncherButton.Name = "m_exitLauncherButton";
			this.m_exitLauncherButton.UseVisualStyleBackColor = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.label1.Name = "label1";
			// 
			// RunInBackgroundPrompt
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = Properties.Resources.BackgroundGradientDarker;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonPanel1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "RunInBackgroundPrompt";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.buttonPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
