/*
 * Edits a game's patch and authentication server addresses in a fixed-size modal dialog with OK
 * and Cancel buttons. Assigning PropertiesGame moves the PropertyChanged subscription to the new
 * game, fills the patch server box from the game's inline patch data and warns when the game is
 * not patchable. Later changes to the game refill the box. OK and Cancel only set the hosting
 * form's DialogResult and close it, and the entered strings are read back through PatchServer and
 * AuthServer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;

using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher.WorkItems.Properties
{
    #region View

    [SmartPart]
    public class AdvancedPropertiesView : UserControl, ISmartPartInfoProvider
    {
        #region class fields

        private AdvancedPropertiesPresenter m_presenter;
        private TALNOVIO.Launcher.GameItems.GameItem m_propertiesGame;
        #endregion

        #region Properties

        /// <summary>
        /// Detaching from the previous game first keeps that game's changes from refreshing this
        /// view. Removing a fresh delegate instance works because delegates with the same target
        /// and method compare equal. The controls are refreshed before subscribing. The warning
        /// appears on every assignment of a non-patchable game, including reassigning the same one.
        /// </summary>
        public TALNOVIO.Launcher.GameItems.GameItem PropertiesGame
        {
            get { return m_propertiesGame;}
            set
            {
                if(m_propertiesGame != null)
                {
                    m_propertiesGame.PropertyChanged -= new PropertyChangedEventHandler(m_propertiesGame_PropertyChanged);
                }

                m_propertiesGame = value;
                RefreshControlState();

                if(m_propertiesGame != null)
                {
                    m_propertiesGame.PropertyChanged += new PropertyChangedEventHandler(m_propertiesGame_PropertyChanged);
                }
                
                if(m_propertiesGame.IsPatchable != true)
                {
                    // This advanced window applies only to patchable games.
                    // Display a Message to the user.
                    LauncherMessageBox.Show("This game is not compatible with the PriraVio Patcher. Settings here will have no effect.");
                }
            }
        }

        /// <summary>
        /// Refills the controls on any property change, whichever property's name the event
        /// carries.
        /// </summary>
        private void m_propertiesGame_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshControlState(); // Whenever the game is updated, update the UI.
        }

        /// <summary>
        /// Reads and writes the combo box text directly, so a value the user typed is returned even
        /// if it is not one of the list items.
        /// </summary>
        public string PatchServer
        {
            get { return this.comboBoxPatchServer.Text; }
            set { this.comboBoxPatchServer.Text = value; }
        }

		public string AuthServer
		{
			get { return this.comboBoxAuthServer.Text; }
			set { this.comboBoxAuthServer.Text = value;}
		}

        #endregion Properties

        /// <summary>
        /// Gives both dialog buttons the skin image and white text.
        /// </summary>
        public AdvancedPropertiesView()
        {
            InitializeComponent();

            //设置button image
            m_OkButton.setButtonSkinImage(global::TALNOVIO.Launcher.Properties.Resources.ButtonImage);

			//背景透明时设置button文字颜色为白色
			m_OkButton.ForeColor = System.Drawing.Color.White;

            //设置button image
            m_cancelButton.setButtonSkinImage(global::TALNOVIO.Launcher.Properties.Resources.ButtonImage);

			//背景透明时设置button文字颜色为白色
			m_cancelButton.ForeColor = System.Drawing.Color.White;
        }

        #region Smartpart life cycle methods

        /// <summary>
        /// Called by ObjectBuilder after construction; it creates the presenter with the work item
        /// that holds this view.
        /// </summary>
        [InjectionMethod]
        public void Initialize(WorkItem workItem)
        {
            m_presenter = new AdvancedPropertiesPresenter(this, workItem);
        }
        #endregion Smartpart life cycle methods

        #region ISmartPartInfoProvider Members

        /// <summary>
        /// AcceptButton and CancelButton let Enter and Escape trigger OK and Cancel. The title
        /// reads m_propertiesGame, so the game must be assigned before the shell asks for this
        /// info.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo( Type smartPartInfoType )
        {
            if(smartPartInfoType.IsAssignableFrom(typeof(CABUtilities.WindowExSmartPartInfo)))
            {
                CABUtilities.WindowExSmartPartInfo si = new CABUtilities.WindowExSmartPartInfo();
                System.ComponentModel.ComponentResourceManager myResources = new System.ComponentModel.ComponentResourceManager(typeof(LauncherShell));
                si.Icon = ((System.Drawing.Icon)(myResources.GetObject("$this.Icon")));
                si.MaximizeBox = false;
                si.MinimizeBox = false;
                si.ControlBox = true;
                si.Modal = true;
                si.Title = TALNOVIO.Launcher.Resources.SR.PropertiesWindowTitle(m_propertiesGame.DisplayName);
                si.BorderStyle = FormBorderStyle.FixedSingle;
                si.StartPosition = FormStartPosition.CenterParent;
                si.AcceptButton = this.m_OkButton;
                si.CancelButton = this.m_cancelButton;
                return si;
            }
            return new SmartPartInfo();
        }

        #endregion

        #region Code not entirely pertinent to Presenter/View logic (boring stuff, like form disposal etc.)

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_InstallLocationLabel;
        private System.Windows.Forms.Panel m_InstallLocationPanel;
        private DotNetSkin.SkinControls.SkinButton m_OkButton;
        private System.Windows.Forms.Label labelCommandLineParameters;
        private DotNetSkin.SkinControls.SkinButton m_cancelButton;
        private System.Windows.Forms.Panel m_mainPanel;
        private System.Windows.Forms.Panel panel2;
        public TALNOVIO.Launcher.CustomControls.ButtonPanel panelBottom;
        private System.Windows.Forms.ComboBox comboBoxAuthServer;
        private System.Windows.Forms.ComboBox comboBoxPatchServer;

		/// <summary>
		/// Designer-generated layout. Minimum and maximum size are both 529 by 368, which fixes the
		/// control's size. Both server combo boxes suggest and append from a custom autocomplete
		/// source.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedPropertiesView));
            this.m_InstallLocationLabel = new System.Windows.Forms.Label();
            this.m_InstallLocationPanel = new System.Windows.Forms.Panel();
            this.comboBoxAuthServer = new System.Windows.Forms.ComboBox();
            this.comboBoxPatchServer = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelCommandLineParameters = new System.Windows.Forms.Label();
            this.m_cancelButton = new DotNetSkin.SkinControls.SkinButton();
            this.m_OkButton = new DotNetSkin.SkinControls.SkinButton();
            this.m_mainPanel = new System.Windows.Forms.Panel();
            this.panelBottom = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.m_InstallLocationPanel.SuspendLayout();
            this.m_mainPanel.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_InstallLocationLabel
            // 
            resources.ApplyResources(this.m_InstallLocationLabel, "m_InstallLocationLabel");
            this.m_InstallLocationLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_InstallLocationLabel.Name = "m_InstallLocationLabel";
            // 
            // m_InstallLocationPanel
            // 
            resources.ApplyResources(this.m_InstallLocationPanel, "m_InstallLocationPanel");
            this.m_InstallLocationPanel.Controls.Add(this.comboBoxAuthServer);
            this.m_InstallLocationPanel.Controls.Add(this.comboBoxPatchServer);
            this.m_InstallLocationPanel.Controls.Add(this.panel2);
            this.m_InstallLocationPanel.Controls.Add(this.labelCommandLineParameters);
            this.m_InstallLocationPanel.Controls.Add(this.m_InstallLocationLabel);
            this.m_InstallLocationPanel.Name = "m_InstallLocationPanel";
            // 
            // comboBoxAuthServer
            // 
            this.comboBoxAuthServer.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxAuthServer.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.comboBoxAuthServer.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxAuthServer, "comboBoxAuthServer");
            this.comboBoxAuthServer.Name = "comboBoxAuthServer";
            // 
            // comboBoxPatchServer
            // 
            this.comboBoxPatchServer.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxPatchServer.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.comboBoxPatchServer.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPatchServer, "comboBoxPatchServer");
            this.comboBoxPatchServer.Name = "comboBoxPatchServer";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))));
            this.panel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))));
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // labelCommandLineParameters
            // 
            resources.ApplyResources(this.labelCommandLineParameters, "labelCommandLineParameters");
            this.labelCommandLineParameters.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelCommandLineParameters.Name = "labelCommandLineParameters";
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = false;
            this.m_cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // m_OkButton
            // 
            resources.ApplyResources(this.m_OkButton, "m_OkButton");
            this.m_OkButton.BackColor = System.Drawing.Color.Transparent;
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.UseVisualStyleBackColor = false;
            this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_InstallLocationPanel);
            resources.ApplyResources(this.m_mainPanel, "m_mainPanel");
            this.m_mainPanel.Name = "m_mainPanel";
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Controls.Add(this.m_cancelButton);
            this.panelBottom.Controls.Add(this.m_OkButton);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.RoundCorner = true;
            this.panelBottom.UseBackground = true;
            // 
            // AdvancedPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.m_mainPanel);
            this.MaximumSize = new System.Drawing.Size(529, 368);
            this.MinimumSize = new System.Drawing.Size(529, 368);
            this.Name = "AdvancedPropertiesView";
            this.m_InstallLocationPanel.ResumeLayout(false);
            this.m_InstallLocationPanel.PerformLayout();
            this.m_mainPanel.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
			
		}
        #endregion // Designer generated code


        /// <summary>
        /// Starts from the server root's default value, then looks for per-region overrides whose
        /// Regions text equals the current launcher region as a string. Every match replaces the
        /// value, so if two entries match, the later one is shown. When the game has no inline
        /// servers, the patch server box keeps whatever it held. The auth server box is not touched
        /// here.
        /// </summary>
        private void RefreshControlState()
        {
            TALNOVIO.Launcher.Data.IPatchDataTypeInlineServers servers = PropertiesGame.PatchData.InlinePatchData.ServersAsInterface; 
            if(servers != null)
            {
                PatchServer = servers.ServerRoot.DefaultValue;
                if(servers.ServerRoot.Value != null)
                {
                    // the User may have previously defined a server override.
                    foreach(TALNOVIO.Launcher.Data.RegionBasedValueValue region in servers.ServerRoot.Value)
                    {
                        if(LauncherConfigurationManager.LauncherSettings.Region.ToString() == region.Regions)
                        {
                            // Update GUI to reflect potentially changed server override
                            PatchServer = region.DefaultValue;
                        }
                    }
                }
            }
        }

        private void m_OkButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before closing lets the code that showed the dialog tell OK
            // from Cancel.
            Form window = this.FindForm();
            window.DialogResult = DialogResult.OK;
            window.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Mirrors the OK handler but reports Cancel to the code that showed the dialog.
            Form window = this.FindForm();
            window.DialogResult = DialogResult.Cancel;
            window.Close();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion
    }
    #endregion        
}
