using System;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    public class ConfirmPanel : System.Windows.Forms.UserControl
    {
        private ConfirmPanelPresenter m_presenter;
        private InstallingGameWorkItem m_parentWorkItem;
        private GameItems.GameItem m_installingGame;

        private string _downloadTimeText;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor of the confirmation page/panel
        /// </summary>
        public ConfirmPanel()
        {
            InitializeComponent();
        }

        #region public properties
        /// <summary>
        /// The main welcome text (top)
        /// </summary>
        public string MainText
        {
            get
            {
                return labelMainText.Text;
            }
            set
            {
                labelMainText.Text = value;
            }
        }

        /// <summary>
        /// The text that shows the estimated download time
        /// </summary>
        public string DownloadTimeText
        {
            get
            {
                return _downloadTimeText;
            }
            set
            {
                _downloadTimeText = value;
            }
        }

        /// <summary>
        /// The text that shows the estimated download size
        /// </summary>
        public string DownloadSizeText
        {
            get
            {
                return labelDownloadSize.Text;
            }
            set
            {
                labelDownloadSize.Text = value;
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Overridden method of basecontrol is used to instantiate the presenter.
        /// </summary>
        /// <param name="e">Standard EventArgs.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //create the presenter
            m_presenter = new ConfirmPanelPresenter(this, m_parentWorkItem, m_installingGame);
            m_presenter.OnViewReady();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Initialise the panel
        /// </summary>
        /// <param name="parentWorkItem">The parent work item</param>
        /// <param name="installingGame">The game that will be installed</param>
        public void Initialize(InstallingGameWorkItem parentWorkItem, TALNOVIO.Launcher.GameItems.GameItem installingGame)
        {
            m_parentWorkItem = parentWorkItem;
            m_installingGame = installingGame;
        }
        #endregion

        #region Windows.Form generated code

        #region used controls
        private System.Windows.Forms.Label labelDownloadSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelMainText;
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmPanel));
            this.labelDownloadSize = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelMainText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelDownloadSize
            // 
            resources.ApplyResources(this.labelDownloadSize, "labelDownloadSize");
            this.labelDownloadSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelDownloadSize.Name = "labelDownloadSize";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label2.Name = "label2";
            // 
            // labelMainText
            // 
            resources.ApplyResources(this.labelMainText, "labelMainText");
            this.labelMainText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelMainText.Name = "labelMainText";
            // 
            // ConfirmPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelDownloadSize);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelMainText);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.Name = "ConfirmPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
