using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.CustomControls;

namespace TALNOVIO.Launcher.SmartParts
{
    /// <summary>
    /// Base of the dialog-like smart parts: a white main panel above a button panel. Derived views
    /// put their content in panelMain and their skinned buttons in panelBottom.
    /// </summary>
    public class GenericLauncherFormControl : UserControl, ISmartPartInfoProvider
    {
        protected System.Windows.Forms.Panel panelMain;
        protected ButtonPanel panelBottom;

        public GenericLauncherFormControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives every skin button in the button panel the shared button image with white text.
        /// Derived views call it after their own InitializeComponent has added the buttons.
        /// </summary>
        protected void InitButtons()
        {
            foreach (Control control in panelBottom.Controls)
            {
                DotNetSkin.SkinControls.SkinButton button = control as DotNetSkin.SkinControls.SkinButton;
                if (button != null)
                {
                    button.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
                    button.ForeColor = Color.White;
                }
            }
        }

        #region ISmartPartInfoProvider Members

        /// <summary>
        /// A non-modal fixed window with the launcher icon; derived views fill in the title and
        /// buttons.
        /// </summary>
        public virtual ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            if (smartPartInfoType.IsAssignableFrom(typeof(WindowExSmartPartInfo)))
            {
                WindowExSmartPartInfo info = new WindowExSmartPartInfo();
                info.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIcon;
                info.MaximizeBox = false;
                info.MinimizeBox = false;
                info.ControlBox = true;
                info.Modal = false;
                info.BorderStyle = FormBorderStyle.FixedSingle;
                info.StartPosition = FormStartPosition.CenterScreen;
                return info;
            }

            return new SmartPartInfo();
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelBottom = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(420, 200);
            this.panelMain.TabIndex = 0;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 200);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.RoundCorner = true;
            this.panelBottom.Size = new System.Drawing.Size(420, 45);
            this.panelBottom.TabIndex = 1;
            this.panelBottom.UseBackground = true;
            // 
            // GenericLauncherFormControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelBottom);
            this.Name = "GenericLauncherFormControl";
            this.Size = new System.Drawing.Size(420, 245);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
