/*
 * A base dialog for launcher sub-windows: a fixed-border form with no minimize or maximize button,
 * hosting one GenericLauncherFormControl whose layout and text come from the form's localized
 * resources.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TALNOVIO.Launcher.Settings;

using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Properties;

namespace TALNOVIO.Launcher.SmartParts
{
    /// <summary>
    /// Summary description for generic launcher form elements.
    /// </summary>
    [DesignerCategory("Form")]
    public class GenericLauncherForm : SubWindowBorderForm
    {
        private System.ComponentModel.IContainer components;
        private TALNOVIO.Launcher.SmartParts.GenericLauncherFormControl genericLauncherFormControl1;

        public GenericLauncherForm()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            InitButtons();
        }
    
        protected void InitButtons()
        {
        }

        /// <summary>
        /// Derived forms can override this to change the look. By default a skinned button gets the
        /// shared button image and white text.
        /// </summary>
        protected virtual void InitSkinButton(DotNetSkin.SkinControls.SkinButton button)
        {
            button.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
            button.ForeColor = Color.White;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer.
            // The base class is disposed in both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericLauncherForm));
            this.genericLauncherFormControl1 = new TALNOVIO.Launcher.SmartParts.GenericLauncherFormControl();
            this.SuspendLayout();
            // 
            // genericLauncherFormControl1
            // 
            this.genericLauncherFormControl1.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
            resources.ApplyResources(this.genericLauncherFormControl1, "genericLauncherFormControl1");
            this.genericLauncherFormControl1.Name = "genericLauncherFormControl1";
            // 
            // GenericLauncherForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.genericLauncherFormControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenericLauncherForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
        }
        #endregion
    }

}
