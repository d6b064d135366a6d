namespace TALNOVIO.Launcher.SmartParts
{
    partial class RestartPrompt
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestartPrompt));
            this.buttonCancel = new DotNetSkin.SkinControls.SkinButton();
            this.buttonRestart = new DotNetSkin.SkinControls.SkinButton();
            this.progressBar1 = new TALNOVIO.Launcher.CustomControls.XpProgressBar();
            this.labelRestartReason = new System.Windows.Forms.Label();
            this.labelRestartCountdown = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.panel1.SuspendLayout();
            this.buttonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonRestart
            // 
            resources.ApplyResources(this.buttonRestart, "buttonRestart");
            this.buttonRestart.BackColor = System.Drawing.Color.Transparent;
            this.buttonRestart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.UseVisualStyleBackColor = false;
            this.buttonRestart.Click += new System.EventHandler(this.buttonRestart_Click);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Animate = false;
            this.progressBar1.BackColor = System.Drawing.Color.Transparent;
            this.progressBar1.ColorText = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(52)))), ((int)(((byte)(104)))));
            this.progressBar1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(171)))), ((int)(((byte)(40)))));
            this.progressBar1.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.RoundedCornerRadius = 9;
            this.progressBar1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(226)))), ((int)(((byte)(104)))));
            this.progressBar1.TextShadowAlpha = 0;
            // 
            // labelRestartReason
            // 
            this.labelRestartReason.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.labelRestartReason, "labelRestartReason");
            this.labelRestartReason.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelRestartReason.Name = "labelRestartReason";
            // 
            // labelRestartCountdown
            // 
            resources.ApplyResources(this.labelRestartCountdown, "labelRestartCountdown");
            this.labelRestartCountdown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelRestartCountdown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelRestartCountdown.Name = "labelRestartCountdown";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.labelRestartReason);
            this.panel1.Controls.Add(this.labelRestartCountdown);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonPanel1
            // 
            resources.ApplyResources(this.buttonPanel1, "buttonPanel1");
            this.buttonPanel1.Controls.Add(this.buttonRestart);
            this.buttonPanel1.Controls.Add(this.buttonCancel);
            this.buttonPanel1.Name = "buttonPanel1";
            this.buttonPanel1.RoundCorner = true;
            this.buttonPanel1.UseBackground = true;
            // 
            // RestartPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonPanel1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RestartPrompt";
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.buttonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DotNetSkin.SkinControls.SkinButton buttonCancel;
        private DotNetSkin.SkinControls.SkinButton buttonRestart;
        private TALNOVIO.Launcher.CustomControls.XpProgressBar progressBar1;
        private System.Windows.Forms.Label labelRestartReason;
        private System.Windows.Forms.Label labelRestartCountdown;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel1;
        private CustomControls.ButtonPanel buttonPanel1;
    }
}
