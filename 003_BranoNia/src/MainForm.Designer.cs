namespace BranoNia {
partial class MainForm
{
    private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.CheckBox c_checkBoxRemember;
        public System.Windows.Forms.ProgressBar c_pbProcess;
        public System.Windows.Forms.ProgressBar c_pbCurrent;
        public System.Windows.Forms.Button c_buttonYes;
        public System.Windows.Forms.Button c_buttonNo;

    protected override void Dispose(bool disposing) {
        if(disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private System.Windows.Forms.RichTextBox c_richTextBox;

        public System.Windows.Forms.Label c_labelHeader;
        private System.Windows.Forms.Label c_lableDesc;
        private System.Windows.Forms.Label c_labelPlease;

    private void InitializeComponent()
    {
            this.c_richTextBox = new System.Windows.Forms.RichTextBox();
            this.c_buttonYes = new System.Windows.Forms.Button();
            this.c_buttonNo = new System.Windows.Forms.Button();
            this.c_checkBoxRemember = new System.Windows.Forms.CheckBox();
            this.c_pbProcess = new System.Windows.Forms.ProgressBar();
            this.c_pbCurrent = new System.Windows.Forms.ProgressBar();
            this.c_labelHeader = new System.Windows.Forms.Label();
            this.c_lableDesc = new System.Windows.Forms.Label();
            this.c_labelPlease = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // c_richTextBox
            // 
            this.c_richTextBox.BackColor = System.Drawing.SystemColors.ControlDark;
            this.c_richTextBox.Location = new System.Drawing.Point(12, 94);
            this.c_richTextBox.Name = "c_richTextBox";
            this.c_richTextBox.ReadOnly = true;
            this.c_richTextBox.Size = new System.Drawing.Size(579, 128);
            this.c_richTextBox.TabIndex = 0;
            this.c_richTextBox.Text = "";
            // 
            // c_buttonYes
            // 
            this.c_buttonYes.Location = new System.Drawing.Point(378, 258);
            this.c_buttonYes.Name = "c_buttonYes";
            this.c_buttonYes.Size = new System.Drawing.Size(103, 25);
            this.c_buttonYes.TabIndex = 1;
            this.c_buttonYes.Text = "Yes";
            this.c_buttonYes.UseVisualStyleBackColor = true;
            this.c_buttonYes.Click += new System.EventHandler(this.c_buttonYes_Click);
            // 
            // c_buttonNo
            // 
            this.c_buttonNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c_buttonNo.Location = new System.Drawing.Point(487, 258);
            this.c_buttonNo.Name = "c_buttonNo";
            this.c_buttonNo.Size = new System.Drawing.Size(103, 25);
            this.c_buttonNo.TabIndex = 2;
            this.c_buttonNo.Text = "No";
            this.c_buttonNo.UseVisualStyleBackColor = true;
            this.c_buttonNo.Click += new System.EventHandler(this.c_buttonNo_Click);
            // 
            // c_checkBoxRemember
            // 
            this.c_checkBoxRemember.AutoSize = true;
            this.c_checkBoxRemember.Location = new System.Drawing.Point(12, 266);
            this.c_checkBoxRemember.Name = "c_checkBoxRemember";
            this.c_checkBoxRemember.Size = new System.Drawing.Size(128, 17);
            this.c_checkBoxRemember.TabIndex = 3;
            this.c_checkBoxRemember.Text = "Remember my choice";
            this.c_checkBoxRemember.UseVisualStyleBackColor = true;
            this.c_checkBoxRemember.CheckedChanged += new System.EventHandler(this.c_checkBoxRemember_CheckedChanged);
            // 
            // c_pbProcess
            // 
            this.c_pbProcess.Location = new System.Drawing.Point(12, 228);
            this.c_pbProcess.Name = "c_pbProcess";
            this.c_pbProcess.Size = new System.Drawing.Size(578, 10);
            this.c_pbProcess.TabIndex = 4;
            // 
            // c_pbCurrent
            // 
            this.c_pbCurrent.Location = new System.Drawing.Point(12, 242);
            this.c_pbCurrent.Name = "c_pbCurrent";
            this.c_pbCurrent.Size = new System.Drawing.Size(578, 10);
            this.c_pbCurrent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.c_pbCurrent.TabIndex = 5;
            // 
            // c_labelHeader
            // 
            this.c_labelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.c_labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_labelHeader.Location = new System.Drawing.Point(9, 9);
            this.c_labelHeader.Name = "c_labelHeader";
            this.c_labelHeader.Size = new System.Drawing.Size(578, 26);
            this.c_labelHeader.TabIndex = 6;
            this.c_labelHeader.Text = "crash has been detected in (program)";
            // 
            // c_lableDesc
            // 
            this.c_lableDesc.Location = new System.Drawing.Point(9, 35);
            this.c_lableDesc.Name = "c_lableDesc";
            this.c_lableDesc.Size = new System.Drawing.Size(578, 29);
            this.c_lableDesc.TabIndex = 7;
            this.c_lableDesc.Text = "label1\r\nline two";
            // 
            // c_labelPlease
            // 
            this.c_labelPlease.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_labelPlease.Location = new System.Drawing.Point(9, 64);
            this.c_labelPlease.Name = "c_labelPlease";
            this.c_labelPlease.Size = new System.Drawing.Size(578, 29);
            this.c_labelPlease.TabIndex = 8;
            this.c_labelPlease.Text = "label1\r\nline two";
            // 
            // MainForm
            // 
            this.AcceptButton = this.c_buttonYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c_buttonNo;
            this.ClientSize = new System.Drawing.Size(603, 292);
            this.Controls.Add(this.c_labelPlease);
            this.Controls.Add(this.c_lableDesc);
            this.Controls.Add(this.c_labelHeader);
            this.Controls.Add(this.c_pbCurrent);
            this.Controls.Add(this.c_pbProcess);
            this.Controls.Add(this.c_checkBoxRemember);
            this.Controls.Add(this.c_buttonNo);
            this.Controls.Add(this.c_buttonYes);
            this.Controls.Add(this.c_richTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "PriraVio Crash Reporter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
}
}
