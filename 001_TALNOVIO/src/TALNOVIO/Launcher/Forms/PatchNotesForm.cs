/*
 * Shows a game's patch notes in an embedded web browser window with a skinned close button. The
 * constructor builds the controls, applies the launcher colors and localized strings, and, when
 * given a game item, appends its display name to the title and navigates to its patch notes
 * address. Showing the form then records a metric for that game. A null game item leaves the
 * browser without a navigation and skips the metric.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Properties;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.Forms
{
	[DesignerCategory("Form")]
	public class PatchNotesForm : SubWindowBorderForm
	{
		#region Variables
		
		private GameItem _gameItem;

		#endregion Variables

		public GameItem GameItem { get { return _gameItem; } }
		
		public PatchNotesForm(GameItem gameItem)
		{
			InitializeComponent();
            
            // Set after InitializeComponent, which resets ErrorURL to null, so this assignment is
            // the value in effect.
            this.extendedWebBrowser1.ErrorURL = Constants.LauncherErrorURL;

		    _gameItem = gameItem;

		    this.BackColor = Constants.ColorConstants.Background;
		    this.ForeColor = Constants.ColorConstants.Foreground;

		    this.skinButtonClose.setButtonSkinImage(Properties.Resources.ButtonImage);
		    this.skinButtonClose.Text = SR.PatchNotesCloseButtonString;
		    this.Text = SR.PatchNotesTitleString;

            if (_gameItem != null)
		    {
		        this.Text += " - " + _gameItem.DisplayName;
                this.extendedWebBrowser1.Navigate(_gameItem.PatchNotesUrl);
		    }
		}
		
		private void skinButtonClose_Click(object sender, EventArgs e)
		{
			Close(); // Close this form
		}


		#region Base Owerides
		protected override void OnShown(EventArgs e)
		{
		    if (_gameItem != null)
		    {
		        // Logged in OnShown rather than in the constructor, so the metric is recorded when
		        // the form is first displayed, not merely when it is created.
		        _gameItem.WorkItem.MetricsLogger.PatchNotesFormShown(_gameItem.ID);
		    }


		    base.OnShown(e);
		}
		#endregion

		#region Win Generated Stuff
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{				
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatchNotesForm));
            this.skinButtonClose = new DotNetSkin.SkinControls.SkinButton();
            this.extendedWebBrowser1 = new TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2.ExtendedWebBrowser();
            this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // skinButtonClose
            // 
            resources.ApplyResources(this.skinButtonClose, "skinButtonClose");
            this.skinButtonClose.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonClose.Name = "skinButtonClose";
            this.skinButtonClose.UseVisualStyleBackColor = false;
            this.skinButtonClose.Click += new System.EventHandler(this.skinButtonClose_Click);
            // 
            // extendedWebBrowser1
            // 
            resources.ApplyResources(this.extendedWebBrowser1, "extendedWebBrowser1");
            this.extendedWebBrowser1.ErrorURL = null;
            this.extendedWebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.extendedWebBrowser1.Name = "extendedWebBrowser1";
            this.extendedWebBrowser1.OpenWindowsInDefaultBrowser = true;
            this.extendedWebBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // buttonPanel1
            // 
            resources.ApplyResources(this.buttonPanel1, "buttonPanel1");
            this.buttonPanel1.Controls.Add(this.skinButtonClose);
            this.buttonPanel1.Name = "buttonPanel1";
            this.buttonPanel1.RoundCorner = true;
            this.buttonPanel1.UseBackground = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.extendedWebBrowser1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // PatchNotesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonPanel1);
            this.Name = "PatchNotesForm";
            this.buttonPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private DotNetSkin.SkinControls.SkinButton skinButtonClose;
	    private TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2.ExtendedWebBrowser extendedWebBrowser1;
	    private System.ComponentModel.IContainer components;
	    private TALNOVIO.Launcher.CustomControls.ButtonPanel buttonPanel1;
	    private System.Windows.Forms.Panel panel1;
		#endregion
	}
}
