namespace TALNOVIO.Launcher.WorkItems.ErrorInfo
{
    partial class GameErrorView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameErrorView));
            this.labelErrorExplanation = new System.Windows.Forms.Label();
            this.textBoxExceptionText = new System.Windows.Forms.TextBox();
            this.commandButton = new DotNetSkin.SkinControls.SkinButton();
            this.buttonViewLog = new DotNetSkin.SkinControls.SkinButton();
            this.buttonClose = new DotNetSkin.SkinControls.SkinButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelBottom = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.panel1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelErrorExplanation
            // 
            this.labelErrorExplanation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelErrorExplanation, "labelErrorExplanation");
            this.labelErrorExplanation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelErrorExplanation.Name = "labelErrorExplanation";
            // 
            // textBoxExceptionText
            // 
            this.textBoxExceptionText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.textBoxExceptionText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            resources.ApplyResources(this.textBoxExceptionText, "textBoxExceptionText");
            this.textBoxExceptionText.Name = "textBoxExceptionText";
            this.textBoxExceptionText.ReadOnly = true;
            // 
            // commandButton
            // 
            resources.ApplyResources(this.commandButton, "commandButton");
            this.commandButton.BackColor = System.Drawing.Color.Transparent;
            this.commandButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.commandButton.Name = "commandButton";
            this.commandButton.UseVisualStyleBackColor = false;
            this.commandButton.Click += new System.EventHandler(this.commandButton_Click);
            // 
            // buttonViewLog
            // 
            resources.ApplyResources(this.buttonViewLog, "buttonViewLog");
            this.buttonViewLog.BackColor = System.Drawing.Color.Transparent;
            this.buttonViewLog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonViewLog.Name = "buttonViewLog";
            this.buttonViewLog.UseVisualStyleBackColor = false;
            this.buttonViewLog.Click += new System.EventHandler(this.buttonViewLog_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.textBoxExceptionText);
            this.panel1.Controls.Add(this.labelErrorExplanation);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Controls.Add(this.buttonClose);
            this.panelBottom.Controls.Add(this.buttonViewLog);
            this.panelBottom.Controls.Add(this.commandButton);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.RoundCorner = true;
            this.panelBottom.UseBackground = true;
            // 
            // GameErrorView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panel1);
            this.Name = "GameErrorView";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DotNetSkin.SkinControls.SkinButton buttonClose;
        private System.Windows.Forms.Label labelErrorExplanation;
        private System.Windows.Forms.TextBox textBoxExceptionText;
        private DotNetSkin.SkinControls.SkinButton buttonViewLog;
        private DotNetSkin.SkinControls.SkinButton commandButton;
        private System.Windows.Forms.Panel panel1;
        public TALNOVIO.Launcher.CustomControls.ButtonPanel panelBottom;
    }
}
