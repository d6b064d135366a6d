using TALNOVIO.Launcher.CustomControls;
namespace TALNOVIO.Launcher.WorkItems.Properties
{
    partial class PropertiesView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesView));
			this.m_InstallLocationLabel = new System.Windows.Forms.Label();
			this.m_InstallLocationPanel = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.labelCommandLineParameters = new System.Windows.Forms.Label();
			this.m_commandLineParamsTextBox = new System.Windows.Forms.TextBox();
			this.m_findButton = new System.Windows.Forms.Button();
			this.m_InstallLocationTextbox = new System.Windows.Forms.TextBox();
			this.m_VersionsLabel = new System.Windows.Forms.Label();
			this.m_PatchingDetailsPanel = new System.Windows.Forms.Panel();
			this.m_cancelButton = new DotNetSkin.SkinControls.SkinButton();
			this.m_OkButton = new DotNetSkin.SkinControls.SkinButton();
			this.m_mainPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelBottom = new ButtonPanel();
			this.m_languageButton = new System.Windows.Forms.Button();
			this.m_InstallLocationPanel.SuspendLayout();
			this.m_PatchingDetailsPanel.SuspendLayout();
			this.m_mainPanel.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_InstallLocationLabel
			// 
			resources.ApplyResources(this.m_InstallLocationLabel, "m_InstallLocationLabel");
			this.m_InstallLocationLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.m_InstallLocationLabel.Name = "m_InstallLocationLabel";
			// 
			// m_InstallLocationPanel
			// 
			resources.ApplyResources(this.m_InstallLocationPanel, "m_InstallLocationPanel");
			this.m_InstallLocationPanel.Controls.Add(this.m_languageButton);
			this.m_InstallLocationPanel.Controls.Add(this.panel2);
			this.m_InstallLocationPanel.Controls.Add(this.labelCommandLineParameters);
			this.m_InstallLocationPanel.Controls.Add(this.m_commandLineParamsTextBox);
			this.m_InstallLocationPanel.Controls.Add(this.m_findButton);
			this.m_InstallLocationPanel.Controls.Add(this.m_InstallLocationLabel);
			this.m_InstallLocationPanel.Controls.Add(this.m_InstallLocationTextbox);
			this.m_InstallLocationPanel.Name = "m_InstallLocationPanel";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))));
			this.panel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))));
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// labelCommandLineParameters
			// 
			resources.ApplyResources(this.labelCommandLineParameters, "labelCommandLineParameters");
			this.labelCommandLineParameters.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.labelCommandLineParameters.Name = "labelCommandLineParameters";
			// 
			// m_commandLineParamsTextBox
			// 
			resources.ApplyResources(this.m_commandLineParamsTextBox, "m_commandLineParamsTextBox");
			this.m_commandLineParamsTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.m_commandLineParamsTextBox.Name = "m_commandLineParamsTextBox";
			// 
			// m_findButton
			// 
			resources.ApplyResources(this.m_findButton, "m_findButton");
			this.m_findButton.Name = "m_findButton";
			this.m_findButton.UseVisualStyleBackColor = true;
			this.m_findButton.Click += new System.EventHandler(this.FindButton_Click);
			// 
			// m_InstallLocationTextbox
			// 
			resources.ApplyResources(this.m_InstallLocationTextbox, "m_InstallLocationTextbox");
			this.m_InstallLocationTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.m_InstallLocationTextbox.Name = "m_InstallLocationTextbox";
			this.m_InstallLocationTextbox.ReadOnly = true;
			// 
			// m_VersionsLabel
			// 
			resources.ApplyResources(this.m_VersionsLabel, "m_VersionsLabel");
			this.m_VersionsLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.m_VersionsLabel.Name = "m_VersionsLabel";
			// 
			// m_PatchingDetailsPanel
			// 
			resources.ApplyResources(this.m_PatchingDetailsPanel, "m_PatchingDetailsPanel");
			this.m_PatchingDetailsPanel.Controls.Add(this.m_VersionsLabel);
			this.m_PatchingDetailsPanel.Name = "m_PatchingDetailsPanel";
			// 
			// m_cancelButton
			// 
			resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.BackColor = System.Drawing.Color.Transparent;
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.UseVisualStyleBackColor = false;
			this.m_cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// m_OkButton
			// 
			resources.ApplyResources(this.m_OkButton, "m_OkButton");
			this.m_OkButton.BackColor = System.Drawing.Color.Transparent;
			this.m_OkButton.Name = "m_OkButton";
			this.m_OkButton.UseVisualStyleBackColor = false;
			this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.panel1);
			this.m_mainPanel.Controls.Add(this.m_PatchingDetailsPanel);
			this.m_mainPanel.Controls.Add(this.m_InstallLocationPanel);
			resources.ApplyResources(this.m_mainPanel, "m_mainPanel");
			this.m_mainPanel.Name = "m_mainPanel";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))));
			this.panel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))));
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panelBottom
			// 
			this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.Controls.Add(this.m_cancelButton);
			this.panelBottom.Controls.Add(this.m_OkButton);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.RoundCorner = true;
			this.panelBottom.UseBackground = true;
			// 
			// m_languageButton
			// 
			resources.ApplyResources(this.m_languageButton, "m_languageButton");
			this.m_languageButton.Name = "m_languageButton";
			this.m_languageButton.UseVisualStyleBackColor = true;
			this.m_languageButton.Click += new System.EventHandler(this.m_languageButton_Click);
			// 
			// PropertiesView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.m_mainPanel);
			this.MaximumSize = new System.Drawing.Size(529, 368);
			this.MinimumSize = new System.Drawing.Size(529, 368);
			this.Name = "PropertiesView";
			this.m_InstallLocationPanel.ResumeLayout(false);
			this.m_InstallLocationPanel.PerformLayout();
			this.m_PatchingDetailsPanel.ResumeLayout(false);
			this.m_PatchingDetailsPanel.PerformLayout();
			this.m_mainPanel.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

		private System.Windows.Forms.Label m_InstallLocationLabel;
		private System.Windows.Forms.Panel m_InstallLocationPanel;
		private System.Windows.Forms.TextBox m_InstallLocationTextbox;
		private DotNetSkin.SkinControls.SkinButton m_OkButton;
		private System.Windows.Forms.Label m_VersionsLabel;
		private System.Windows.Forms.Panel m_PatchingDetailsPanel;
		private System.Windows.Forms.Button m_findButton;
		private System.Windows.Forms.Label labelCommandLineParameters;
		private System.Windows.Forms.TextBox m_commandLineParamsTextBox;
		private DotNetSkin.SkinControls.SkinButton m_cancelButton;
		private System.Windows.Forms.Panel m_mainPanel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
        public ButtonPanel panelBottom;
        private System.Windows.Forms.Button m_languageButton;
    }
}
