using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DotNetSkin.SkinControls;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Lets the user pick the language a game starts in, and writes the choice as the game's
	/// LocalizationComponents.ini: a file whose first section is "en_language", "de_language" or
	/// "fr_language". The form opens on the choice already in the file it was given, and saves to
	/// SavePath. Clicking a language saves and closes at once, unless ManualClose is set; then the
	/// choice is saved when OK is clicked.
	/// </summary>
	[DesignerCategory("Form")]
	public class LanguageForm : SubWindowBorderForm
	{
		/// <summary>
		/// These are index-aligned with s_sectionNames and LanguageButtons: entry i in each names
		/// the same language, so reorder all three together.
		/// </summary>
		private static readonly string[] s_languages = { "English", "German", "French" };
		private static readonly string[] s_sectionNames = { "en_language", "de_language", "fr_language" };

		private IContainer components;

		private Panel panel1;

		private Label labelSelectLanguage;

		private RadioButton radioEnglish;

		private RadioButton radioGerman;

		private RadioButton radioFrench;

		private ButtonPanel buttonPanel1;

		private SkinButton buttonOK;

		private string m_savePath;

		private bool m_manualClose;

		public LanguageForm(string iniPath)
		{
			this.InitializeComponent();
			this.buttonOK.setButtonSkinImage(Properties.Resources.ButtonImage);
			this.buttonOK.ForeColor = System.Drawing.Color.White;

			this.Text = LocalizedStrings.GetString("LanguageForm_SelectLanguage");
			this.labelSelectLanguage.Text = LocalizedStrings.GetString("LanguageForm_SelectLanguageLabel");
			this.radioEnglish.Text = LocalizedStrings.GetString("LanguageForm_English");
			this.radioGerman.Text = LocalizedStrings.GetString("LanguageForm_German");
			this.radioFrench.Text = LocalizedStrings.GetString("LanguageForm_French");

			m_savePath = iniPath;
			// ReadLanguageIndex returns only 0, 1 or 2, so exactly one button starts checked.
			this.LanguageButtons[ReadLanguageIndex(iniPath)].Checked = true;
		}

		/// <summary>
		/// Where the chosen language is written; the file the form was opened on until changed.
		/// </summary>
		public string SavePath
		{
			get { return m_savePath; }
			set { m_savePath = value; }
		}

		/// <summary>
		/// When true, picking a language does not close the form; OK saves and closes it.
		/// </summary>
		public bool ManualClose
		{
			get { return m_manualClose; }
			set { m_manualClose = value; }
		}

		private RadioButton[] LanguageButtons
		{
			// This builds a new array on each call, in the same order as s_languages.
			get { return new RadioButton[] { this.radioEnglish, this.radioGerman, this.radioFrench }; }
		}

		/// <summary>
		/// Writes a LocalizationComponents.ini for "English", "German" or "French", replacing any
		/// file already there.
		/// </summary>
		public static void BuildLanguageINIFile(string iniPath, string language)
		{
			// Matching is exact and case-sensitive, so "english" throws.
			int index = Array.IndexOf(s_languages, language);
			if (index < 0)
			{
				throw new ArgumentException("Unsupported language: " + language, "language");
			}

			string directory = Path.GetDirectoryName(iniPath);
			// An empty directory part means a bare file name, which is written relative to the
			// current directory.
			if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}

			// CreateText truncates an existing file, so afterwards the file holds just one line,
			// e.g. "[de_language]" for German.
			using (StreamWriter writer = File.CreateText(iniPath))
			{
				writer.WriteLine("[{0}]", s_sectionNames[index]);
			}
		}

		/// <summary>
		/// The language of the first section of an existing file; English when there is no file or
		/// no known section.
		/// </summary>
		private static int ReadLanguageIndex(string iniPath)
		{
			// A null path or a missing file falls through to English.
			if (iniPath != null && File.Exists(iniPath))
			{
				foreach (string line in File.ReadAllLines(iniPath))
				{
					string trimmed = line.Trim();
					if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
					{
						// Only the first bracketed line counts. An unknown name gives -1, which
						// Math.Max turns into 0 (English) instead of reading later sections.
						return Math.Max(0, Array.IndexOf(s_sectionNames, trimmed.Substring(1, trimmed.Length - 2)));
					}
				}
			}
			return 0;
		}

		private void SaveSelection()
		{
			RadioButton[] buttons = this.LanguageButtons;
			for (int i = 0; i < buttons.Length; i++)
			{
				// Radio buttons in one panel leave at most one checked, so at most one file is
				// written.
				if (buttons[i].Checked)
				{
					BuildLanguageINIFile(m_savePath, s_languages[i]);
				}
			}
		}

		private void radioLanguage_Click(object sender, EventArgs e)
		{
			// With ManualClose set, a click only moves the selection, and OK saves.
			if (!m_manualClose)
			{
				SaveSelection();
				// The result is set before Close so that a ShowDialog caller sees OK.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			SaveSelection();
			this.DialogResult = DialogResult.OK;
			this.Close();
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelSelectLanguage = new System.Windows.Forms.Label();
			this.radioEnglish = new System.Windows.Forms.RadioButton();
			this.radioGerman = new System.Windows.Forms.RadioButton();
			this.radioFrench = new System.Windows.Forms.RadioButton();
			this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
			this.buttonOK = new DotNetSkin.SkinControls.SkinButton();
			this.panel1.SuspendLayout();
			this.buttonPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.labelSelectLanguage);
			this.panel1.Controls.Add(this.radioEnglish);
			this.panel1.Controls.Add(this.radioGerman);
			this.panel1.Controls.Add(this.radioFrench);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			// 
			// labelSelectLanguage
			// 
			this.labelSelectLanguage.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.labelSelectLanguage.Location = new System.Drawing.Point(12, 12);
			this.labelSelectLanguage.Name = "labelSelectLanguage";
			this.labelSelectLanguage.Size = new System.Drawing.Size(236, 20);
			// 
			// radioEnglish
			// 
			this.radioEnglish.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.radioEnglish.Location = new System.Drawing.Point(24, 36);
			this.radioEnglish.Name = "radioEnglish";
			this.radioEnglish.Size = new System.Drawing.Size(200, 22);
			this.radioEnglish.TabIndex = 0;
			this.radioEnglish.Click += new System.EventHandler(this.radioLanguage_Click);
			// 
			// radioGerman
			// 
			this.radioGerman.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.radioGerman.Location = new System.Drawing.Point(24, 60);
			this.radioGerman.Name = "radioGerman";
			this.radioGerman.Size = new System.Drawing.Size(200, 22);
			this.radioGerman.TabIndex = 1;
			this.radioGerman.Click += new System.EventHandler(this.radioLanguage_Click);
			// 
			// radioFrench
			// 
			this.radioFrench.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.radioFrench.Location = new System.Drawing.Point(24, 84);
			this.radioFrench.Name = "radioFrench";
			this.radioFrench.Size = new System.Drawing.Size(200, 22);
			this.radioFrench.TabIndex = 2;
			this.radioFrench.Click += new System.EventHandler(this.radioLanguage_Click);
			// 
			// buttonPanel1
			// 
			this.buttonPanel1.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
			this.buttonPanel1.Controls.Add(this.buttonOK);
			this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel1.Name = "buttonPanel1";
			this.buttonPanel1.RoundCorner = true;
			this.buttonPanel1.Size = new System.Drawing.Size(260, 40);
			this.buttonPanel1.UseBackground = true;
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.Color.Transparent;
			this.buttonOK.Location = new System.Drawing.Point(162, 8);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 24);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = SR.ButtonGenericOK;
			this.buttonOK.UseVisualStyleBackColor = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// LanguageForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = Properties.Resources.BackgroundGradientDarker;
			this.ClientSize = new System.Drawing.Size(260, 160);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LanguageForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.panel1.ResumeLayout(false);
			this.buttonPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
