/*
 * An About dialog that shows the assembly's product version beside resource-supplied labels. It
 * restyles itself with the launcher's colours and a skinned OK button, and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DotNetSkin.SkinControls;

using TALNOVIO.Launcher.Properties;

namespace TALNOVIO.Launcher.SmartParts
{
	/// <summary>
	/// Summary description for LauncherAboutForm.
	/// </summary>
	[DesignerCategory("Form")]
	public class LauncherAboutForm : SubWindowBorderForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private DotNetSkin.SkinControls.SkinButton m_okButton;
		private System.Windows.Forms.Label m_titleLabel;
		private System.Windows.Forms.Label m_versionLabel;
		public LauncherAboutForm()
		{
			InitializeComponent();
			// Form.ProductVersion comes from the assembly's version information, not from the
			// resource file.
			m_versionLabel.Text = ProductVersion;

			// These are set after InitializeComponent so the launcher colours replace the
			// designer's DarkGray background.
			this.BackColor = Constants.ColorConstants.Background;
			this.ForeColor = Constants.ColorConstants.Foreground;
			m_okButton.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
		}

		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // InitializeComponent never assigns components, so this null check keeps Dispose
                // from throwing.
                if (components != null)
                {
				    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LauncherAboutForm));
			this.label1 = new System.Windows.Forms.Label();
			this.m_okButton = new DotNetSkin.SkinControls.SkinButton();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_versionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_okButton
			// 
			resources.ApplyResources(this.m_okButton, "m_okButton");
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.UseVisualStyleBackColor = true;
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_titleLabel, "m_titleLabel");
			this.m_titleLabel.Name = "m_titleLabel";
			// 
			// m_versionLabel
			// 
			this.m_versionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_versionLabel, "m_versionLabel");
			this.m_versionLabel.Name = "m_versionLabel";
			// 
			// LauncherAboutForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.DarkGray;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_versionLabel);
			this.Controls.Add(this.m_titleLabel);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LauncherAboutForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
