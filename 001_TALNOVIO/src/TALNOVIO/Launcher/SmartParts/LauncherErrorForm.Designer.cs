namespace TALNOVIO.Launcher.SmartParts
{
    partial class LauncherErrorForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LauncherErrorForm));
            this.HeadlineLabel = new System.Windows.Forms.Label();
            this.OKbutton = new DotNetSkin.SkinControls.SkinButton();
            this.ExitButton = new DotNetSkin.SkinControls.SkinButton();
            this.DetailButton = new DotNetSkin.SkinControls.SkinButton();
            this.CodeLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.friendlyTextBox = new System.Windows.Forms.TextBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.DetailBox = new System.Windows.Forms.TextBox();
            this.panelDetail = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeadlineLabel
            // 
            this.HeadlineLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.HeadlineLabel, "HeadlineLabel");
            this.HeadlineLabel.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.HeadlineLabel.Name = "HeadlineLabel";
            // 
            // OKbutton
            // 
            this.OKbutton.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.OKbutton, "OKbutton");
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.UseVisualStyleBackColor = false;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.BackColor = System.Drawing.Color.Transparent;
            this.ExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.ExitButton, "ExitButton");
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.UseVisualStyleBackColor = false;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // DetailButton
            // 
            this.DetailButton.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.DetailButton, "DetailButton");
            this.DetailButton.Name = "DetailButton";
            this.DetailButton.UseVisualStyleBackColor = false;
            this.DetailButton.Click += new System.EventHandler(this.DetailButton_Click);
            // 
            // CodeLabel
            // 
            this.CodeLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.CodeLabel, "CodeLabel");
            this.CodeLabel.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.CodeLabel.Name = "CodeLabel";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.friendlyTextBox);
            this.panel1.Controls.Add(this.HeadlineLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // friendlyTextBox
            // 
            this.friendlyTextBox.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            resources.ApplyResources(this.friendlyTextBox, "friendlyTextBox");
            this.friendlyTextBox.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.friendlyTextBox.Name = "friendlyTextBox";
            this.friendlyTextBox.ReadOnly = true;
            this.friendlyTextBox.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(219, 219, 219);
            this.panelBottom.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.GreyGradiant;
            this.panelBottom.Controls.Add(this.ExitButton);
            this.panelBottom.Controls.Add(this.OKbutton);
            this.panelBottom.Controls.Add(this.DetailButton);
            this.panelBottom.Controls.Add(this.CodeLabel);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // DetailBox
            // 
            this.DetailBox.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            resources.ApplyResources(this.DetailBox, "DetailBox");
            this.DetailBox.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.DetailBox.Name = "DetailBox";
            this.DetailBox.ReadOnly = true;
            // 
            // panelDetail
            // 
            this.panelDetail.BackColor = System.Drawing.Color.FromArgb(195, 195, 195);
            this.panelDetail.Controls.Add(this.DetailBox);
            resources.ApplyResources(this.panelDetail, "panelDetail");
            this.panelDetail.Name = "panelDetail";
            // 
            // LauncherErrorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panelDetail);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LauncherErrorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelDetail.ResumeLayout(false);
            this.panelDetail.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label HeadlineLabel;
        private DotNetSkin.SkinControls.SkinButton OKbutton;
        private DotNetSkin.SkinControls.SkinButton ExitButton;
        private DotNetSkin.SkinControls.SkinButton DetailButton;
        private System.Windows.Forms.Label CodeLabel;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.TextBox DetailBox;
        private System.Windows.Forms.Panel panelDetail;
        private System.Windows.Forms.TextBox friendlyTextBox;
    }
}
