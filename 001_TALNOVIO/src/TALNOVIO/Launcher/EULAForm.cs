/*
 * Shows a license dialog with a web page in an embedded browser, label text, Accept and Reject
 * buttons, and an optional metrics opt-in checkbox. The caller sets Url, EULATitle, EULAText and
 * DeclineButtonText, shows the form, then reads DialogResult and MetricsAllowedChecked. Accept is
 * enabled or disabled to follow checkBox1 and closes the dialog with OK. Reject closes it with the
 * Cancel result that InitializeComponent assigns to that button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;

using DotNetSkin.SkinControls;

using TALNOVIO.Launcher.Data;
using TALNOVIO.Logging;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

using Constants = TALNOVIO.Launcher.Constants;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// A EULA dialog.
	/// </summary>
	[DesignerCategory("Form")]
	public class EULAForm : SubWindowBorderForm
	{
		private System.ComponentModel.IContainer components;

		private CustomControls.ExtendedWebBrowser2.ExtendedWebBrowser webBrowser1;
		private SkinButton buttonReject;
		private SkinButton buttonAccept;
		private Label m_EULALabel;
		public CustomControls.ButtonPanel panelBottom;
		private Panel panel1;
		private Panel panel2;
		private CheckBox m_allowMetricsCheckbox;
		private Panel panel3;
		private CheckBox checkBox1;

		/// <summary>
		/// Initializes a new instance of the <see cref="EULAForm"/> class.
		/// </summary>
		/// <param name="showMetricsQuestion"></param>
		public EULAForm(bool showMetricsQuestion)
		{
			InitializeComponent();

			// This runs after InitializeComponent, which sets ErrorURL to null, so moving it above
			// that call would lose the launcher's error page.
			this.webBrowser1.ErrorURL = Constants.LauncherErrorURL;
			this.webBrowser1.OpenWindowsInDefaultBrowser = true;

			buttonAccept.setButtonSkinImage(Properties.Resources.ButtonImage);
			buttonAccept.ForeColor = System.Drawing.Color.White;

			buttonReject.setButtonSkinImage(Properties.Resources.ButtonImage);
			buttonReject.ForeColor = System.Drawing.Color.White;

			if (showMetricsQuestion)
			{
				m_allowMetricsCheckbox.Visible = true;
			}
			else
			{
				// hide the metrics button
				m_allowMetricsCheckbox.Visible = false;
				
				// move stuff around because we want to account for the fact that now it's off
				int heightOfMetricsCheckBox = 39;
				// The moved checkbox shifts down by 39 + 5 = 44 pixels, for example from Y 300 to
				// 344, while panel2 grows by only 39.
				int gap = 5;
				this.panel2.Height += heightOfMetricsCheckBox;
				// Location is a Point struct, so a new value must be assigned, because changing
				// Location.Y in place does not compile.
				this.checkBox1.Location = new Point(this.checkBox1.Location.X, this.checkBox1.Location.Y + heightOfMetricsCheckBox + gap);

				this.panel3.Visible = false;
			}

		}

		protected override void OnShown(EventArgs e)
		{
			// The base call comes first, so Shown handlers run before the window is forced to the
			// front.
			base.OnShown(e);

			// force window on top
			FormUtilities.BringToFrontForcefully(this);

		}

		/// <summary>
		/// Gets or sets the URL to show in the web control
		/// </summary>
		public Uri Url
		{
			get
			{
				return this.webBrowser1.Url;
			}
			set
			{
				this.webBrowser1.Url = value;
			}
		}

		private void buttonAccept_Click(object sender, System.EventArgs e)
		{
			// OK lets a ShowDialog caller tell acceptance apart from Reject's Cancel.
			DialogResult = DialogResult.OK;
			Close();
		}

		public string EULAText
		{
			get
			{
				return this.m_EULALabel.Text;
			}
			set
			{
				this.m_EULALabel.Text = value;
			}
		}
		public string EULATitle
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}
		public string DeclineButtonText
		{
			get
			{
				return this.buttonReject.Text;
			}
			set
			{
				this.buttonReject.Text = value;
			}
		}

		/// <summary>
		/// This returns the checkbox state even when the box is hidden. The designer starts it
		/// checked and the user cannot change a hidden box, so the value is then true.
		/// </summary>
		public bool MetricsAllowedChecked
		{
			get
			{
				return this.m_allowMetricsCheckbox.Checked;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EULAForm));
			this.webBrowser1 = new TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2.ExtendedWebBrowser();
			this.buttonReject = new DotNetSkin.SkinControls.SkinButton();
			this.buttonAccept = new DotNetSkin.SkinControls.SkinButton();
			this.m_EULALabel = new System.Windows.Forms.Label();
			this.panelBottom = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.m_allowMetricsCheckbox = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panelBottom.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			resources.ApplyResources(this.webBrowser1, "webBrowser1");
			this.webBrowser1.ErrorURL = null;
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.OpenWindowsInDefaultBrowser = true;
			// 
			// buttonReject
			// 
			resources.ApplyResources(this.buttonReject, "buttonReject");
			this.buttonReject.BackColor = System.Drawing.Color.Transparent;
			this.buttonReject.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonReject.Name = "buttonReject";
			this.buttonReject.UseVisualStyleBackColor = false;
			// 
			// buttonAccept
			// 
			resources.ApplyResources(this.buttonAccept, "buttonAccept");
			this.buttonAccept.BackColor = System.Drawing.Color.Transparent;
			this.buttonAccept.Name = "buttonAccept";
			this.buttonAccept.UseVisualStyleBackColor = false;
			this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
			// 
			// m_EULALabel
			// 
			this.m_EULALabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_EULALabel, "m_EULALabel");
			this.m_EULALabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.m_EULALabel.Name = "m_EULALabel";
			// 
			// panelBottom
			// 
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.panelBottom.Controls.Add(this.buttonReject);
			this.panelBottom.Controls.Add(this.buttonAccept);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.RoundCorner = true;
			this.panelBottom.UseBackground = true;
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.m_allowMetricsCheckbox);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.m_EULALabel);
			this.panel1.Name = "panel1";
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.BackColor = System.Drawing.Color.DimGray;
			this.panel3.Name = "panel3";
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// m_allowMetricsCheckbox
			// 
			resources.ApplyResources(this.m_allowMetricsCheckbox, "m_allowMetricsCheckbox");
			this.m_allowMetricsCheckbox.Checked = true;
			this.m_allowMetricsCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_allowMetricsCheckbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.m_allowMetricsCheckbox.Name = "m_allowMetricsCheckbox";
			this.m_allowMetricsCheckbox.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.webBrowser1);
			this.panel2.Name = "panel2";
			// 
			// EULAForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "EULAForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.panelBottom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Accept stays usable only while checkBox1 is checked, and unchecking it disables
            // Accept again.
            if (checkBox1.Checked == true)
            {
                buttonAccept.Enabled = true;
            }
            else
            {
                buttonAccept.Enabled = false;
            }
        }
    }
}
