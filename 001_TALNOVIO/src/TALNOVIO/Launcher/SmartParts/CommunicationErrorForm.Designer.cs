namespace TALNOVIO.Launcher.SmartParts
{
    partial class CommunicationErrorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationErrorForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SkipButton = new DotNetSkin.SkinControls.SkinButton();
            this.ExitButton = new DotNetSkin.SkinControls.SkinButton();
            this.RetryButton = new DotNetSkin.SkinControls.SkinButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.panel1.SuspendLayout();
            this.buttonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label2.Name = "label2";
            // 
            // SkipButton
            // 
            resources.ApplyResources(this.SkipButton, "SkipButton");
            this.SkipButton.BackColor = System.Drawing.Color.Transparent;
            this.SkipButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.UseVisualStyleBackColor = false;
            // 
            // ExitButton
            // 
            resources.ApplyResources(this.ExitButton, "ExitButton");
            this.ExitButton.BackColor = System.Drawing.Color.Transparent;
            this.ExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.UseVisualStyleBackColor = false;
            // 
            // RetryButton
            // 
            resources.ApplyResources(this.RetryButton, "RetryButton");
            this.RetryButton.BackColor = System.Drawing.Color.Transparent;
            this.RetryButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.RetryButton.Name = "RetryButton";
            this.RetryButton.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonPanel1
            // 
            resources.ApplyResources(this.buttonPanel1, "buttonPanel1");
            this.buttonPanel1.Controls.Add(this.ExitButton);
            this.buttonPanel1.Controls.Add(this.SkipButton);
            this.buttonPanel1.Controls.Add(this.RetryButton);
            this.buttonPanel1.Name = "buttonPanel1";
            this.buttonPanel1.RoundCorner = true;
            this.buttonPanel1.UseBackground = true;
            // 
            // CommunicationErrorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonPanel1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CommunicationErrorForm";
            this.panel1.ResumeLayout(false);
            this.buttonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DotNetSkin.SkinControls.SkinButton SkipButton;
        private DotNetSkin.SkinControls.SkinButton ExitButton;
        private DotNetSkin.SkinControls.SkinButton RetryButton;
        private System.Windows.Forms.Panel panel1;
        private CustomControls.ButtonPanel buttonPanel1;
    }
}
