/*
 * Shows a launcher-styled replacement for MessageBox. The constructor measures the message text to
 * size the form, then places and labels up to three skinned buttons according to the
 * MessageBoxButtons value. Each button carries the DialogResult it returns. Buttons sit
 * right-aligned in the bottom panel with button3 always rightmost, and unused buttons are hidden.
 * Closing fades out through FadeInForm, and the link label opens its own text in the default
 * browser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DotNetSkin.SkinControls;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.Properties;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Utilities;
using System.ComponentModel;

namespace TALNOVIO.Launcher.Forms
{
	[DesignerCategory("Form")]
	public class LauncherMessageBoxForm : FadeInForm
	{
		private IContainer components;

		public Panel panelMain;

		public ButtonPanel panelBottom;

		public SkinButton button3;

		private Label labelMainText;

		public SkinButton button1;

		public SkinButton button2;

		private Panel panel1;

		private LinkLabel linkLabel;

		/// <summary>
		/// Exposes the link label so callers can set its text and visibility. The click handler
		/// opens whatever text the label holds at that moment.
		/// </summary>
		public LinkLabel Link
		{
			get
			{
				return this.linkLabel;
			}
			set
			{
				this.linkLabel = value;
			}
		}

		public LauncherMessageBoxForm(string mainText, string titleText, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			this.InitializeComponent();
			// Skinning runs after InitializeComponent because it walks the buttons that the
			// designer code creates.
			this.InitButtons();
			int maxWidth = 760;
			// Text is wrapped at 678 px (760 minus 72 minus 10), so a long message makes the form
			// taller rather than wider than its maximum.
			int labelWidth = maxWidth - 72 - 10;
			SizeF labelMainTextSize;
			using (Graphics g = this.CreateGraphics())
			{
				labelMainTextSize = g.MeasureString(mainText, this.labelMainText.Font, labelWidth);
			}
			this.Text = titleText;
			this.labelMainText.Text = mainText;
			int extraHeight = 10;
			int extraWidth = 10;
			int minWidth = 396;
			int maxHeight = 545;
			int spacerWidth = 12;
			int button1Width = this.button1.Width;
			int rightOuterMargin = 18;
			// The form changes by the difference between the measured and designed label size plus
			// 10 px, then is clamped to 396 to 760 px wide. For example, a 400 px form with a 250
			// px label and 300 px of text gives 460. Height is capped at 545 px but has no
			// minimum.
			int newFormWidth = this.Width + (int)labelMainTextSize.Width - this.labelMainText.Width + extraWidth;
			newFormWidth = Math.Max(newFormWidth, minWidth);
			this.Width = Math.Min(newFormWidth, maxWidth);
			this.Height += (int)labelMainTextSize.Height - this.labelMainText.Height + extraHeight;
			this.Height = Math.Min(this.Height, maxHeight);
			int buttonCtrlWidth = this.panelBottom.Width;
			Point button1Location = this.button1.Location;
			int buttonY = button1Location.Y;
			// Positions count leftward from the panel's right edge, with an 18 px right margin and
			// 12 px gaps. With a 400 px panel and 75 px buttons, button3 sits at 307, button2 at
			// 220 and button1 at 133.
			switch (buttons)
			{
			case MessageBoxButtons.OKCancel:
			case MessageBoxButtons.RetryCancel:
			case MessageBoxButtons.YesNo:
			{
				this.button1.Visible = false;
				Point loc = new Point(buttonCtrlWidth - button1Width * 2 - spacerWidth - rightOuterMargin, buttonY);
				this.button2.Location = loc;
				loc = new Point(buttonCtrlWidth - button1Width - rightOuterMargin, buttonY);
				this.button3.Location = loc;
				break;
			}
			// The default case covers OK, which keeps only button3, and the three-button sets
			// YesNoCancel and AbortRetryIgnore.
			default:
				if (buttons == MessageBoxButtons.OK)
				{
					this.button1.Visible = false;
					this.button2.Visible = false;
					Point loc2 = new Point(buttonCtrlWidth - rightOuterMargin - button1Width, buttonY);
					this.button3.Location = loc2;
				}
				else
				{
					Point loc3 = new Point(buttonCtrlWidth - button1Width * 3 - spacerWidth * 2 - rightOuterMargin, buttonY);
					this.button1.Location = loc3;
					loc3 = new Point(buttonCtrlWidth - button1Width * 2 - spacerWidth - rightOuterMargin, buttonY);
					this.button2.Location = loc3;
					loc3 = new Point(buttonCtrlWidth - button1Width - rightOuterMargin, buttonY);
					this.button3.Location = loc3;
				}
				break;
			}
			// Texts come from the localized SR strings. Each DialogResult replaces the designer's
			// Yes/No/Cancel default, so clicking a button closes a modal form with that result.
			switch (buttons)
			{
			case MessageBoxButtons.OK:
				this.button3.Text = SR.ButtonGenericOK;
				this.button3.DialogResult = DialogResult.OK;
				break;
			case MessageBoxButtons.OKCancel:
				this.button2.Text = SR.ButtonGenericOK;
				this.button2.DialogResult = DialogResult.OK;
				this.button3.Text = SR.ButtonGenericCancel;
				this.button3.DialogResult = DialogResult.Cancel;
				break;
			default:
				if (buttons != MessageBoxButtons.RetryCancel)
				{
					if (buttons != MessageBoxButtons.YesNo)
					{
						if (buttons != MessageBoxButtons.YesNoCancel)
						{
							if (buttons == MessageBoxButtons.AbortRetryIgnore)
							{
								this.button1.Text = SR.ButtonGenericAbort;
								this.button1.DialogResult = DialogResult.Abort;
								this.button2.Text = SR.ButtonGenericRetry;
								this.button2.DialogResult = DialogResult.Retry;
								this.button3.Text = SR.ButtonGenericIgnore;
								this.button3.DialogResult = DialogResult.Ignore;
							}
						}
						else
						{
							this.button1.Text = SR.ButtonGenericYes;
							this.button1.DialogResult = DialogResult.Yes;
							this.button2.Text = SR.ButtonGenericNo;
							this.button2.DialogResult = DialogResult.No;
							this.button3.Text = SR.ButtonGenericCancel;
							this.button3.DialogResult = DialogResult.Cancel;
						}
					}
					else
					{
						this.button2.Text = SR.ButtonGenericYes;
						this.button2.DialogResult = DialogResult.Yes;
						this.button3.Text = SR.ButtonGenericNo;
						this.button3.DialogResult = DialogResult.No;
					}
				}
				else
				{
					this.button2.Text = SR.ButtonGenericRetry;
					this.button2.DialogResult = DialogResult.Retry;
					this.button3.Text = SR.ButtonGenericCancel;
					this.button3.DialogResult = DialogResult.Cancel;
				}
				break;
			}
		}

		protected void InitButtons()
		{
			// Only SkinButton children of the bottom panel are skinned; other controls are left
			// unchanged.
			foreach (Control ctl in this.panelBottom.Controls)
			{
				SkinButton sctl = ctl as SkinButton;
				if (null != sctl)
				{
					this.InitSkinButton(sctl);
				}
			}
		}

		/// <summary>
		/// This method is virtual so a subclass can change the image or text colour applied to
		/// every button.
		/// </summary>
		protected virtual void InitSkinButton(SkinButton button)
		{
			button.setButtonSkinImage(Properties.Resources.ButtonImage);
			button.ForeColor = System.Drawing.Color.White;
		}

		private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The label's displayed text is used as the address.
			WebUtilities.OpenUrlInDefaultBrowser(this.linkLabel.Text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TALNOVIO.Launcher.Forms.LauncherMessageBoxForm));
			this.panelMain = new System.Windows.Forms.Panel();
			this.linkLabel = new System.Windows.Forms.LinkLabel();
			this.labelMainText = new System.Windows.Forms.Label();
			this.panelBottom = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
			this.button1 = new DotNetSkin.SkinControls.SkinButton();
			this.button2 = new DotNetSkin.SkinControls.SkinButton();
			this.button3 = new DotNetSkin.SkinControls.SkinButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelMain.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			resources.ApplyResources(this.panelMain, "panelMain");
			this.panelMain.BackColor = System.Drawing.Color.White;
			this.panelMain.Controls.Add(this.linkLabel);
			this.panelMain.Controls.Add(this.labelMainText);
			this.panelMain.Name = "panelMain";
			// 
			// linkLabel
			// 
			resources.ApplyResources(this.linkLabel, "linkLabel");
			this.linkLabel.Name = "linkLabel";
			this.linkLabel.TabStop = true;
			this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// labelMainText
			// 
			resources.ApplyResources(this.labelMainText, "labelMainText");
			this.labelMainText.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.labelMainText.Name = "labelMainText";
			// 
			// panelBottom
			// 
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
			this.panelBottom.Controls.Add(this.button1);
			this.panelBottom.Controls.Add(this.button2);
			this.panelBottom.Controls.Add(this.button3);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.RoundCorner = true;
			this.panelBottom.UseBackground = true;
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.BackColor = System.Drawing.Color.Transparent;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = false;
			// 
			// button2
			// 
			resources.ApplyResources(this.button2, "button2");
			this.button2.BackColor = System.Drawing.Color.Transparent;
			this.button2.DialogResult = System.Windows.Forms.DialogResult.No;
			this.button2.Name = "button2";
			this.button2.UseVisualStyleBackColor = false;
			// 
			// button3
			// 
			resources.ApplyResources(this.button3, "button3");
			this.button3.BackColor = System.Drawing.Color.Transparent;
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Name = "button3";
			this.button3.UseVisualStyleBackColor = false;
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.panelMain);
			this.panel1.Controls.Add(this.panelBottom);
			this.panel1.Name = "panel1";
			// 
			// LauncherMessageBoxForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = Properties.Resources.bg_gradient;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LauncherMessageBoxForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
