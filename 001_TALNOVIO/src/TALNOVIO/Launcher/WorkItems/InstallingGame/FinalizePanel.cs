/*
 * Shows the closing message of an install in a link label and passes its link clicks on to whoever
 * subscribes. Initialize stores the work item and game and applies the text at once, because the
 * label already exists from the constructor. OnLoad then builds the presenter from the stored
 * values, so Initialize has to be called before the panel loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Resources;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    public class FinalizePanel : UserControl
    {
        private FinalizePanelPresenter m_presenter;
        private InstallingGameWorkItem m_parentWorkItem;
        private GameItem m_installingGame;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkLabelDetailText;

        public FinalizePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with this panel as sender and the label's original event arguments.
        /// </summary>
        public event LinkLabelLinkClickedEventHandler TextLinkClicked;

		/// <summary>
		/// Write-only; FormatLinkLabel decides how the given string becomes label text and links.
		/// </summary>
		public string DetailText
		{
			set
			{
				FormUtilities.FormatLinkLabel(this.linkLabelDetailText, value);
			}
		}

        private void linkLabelDetailText_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler.
            LinkLabelLinkClickedEventHandler handler = TextLinkClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_presenter = new FinalizePanelPresenter(this, m_parentWorkItem, m_installingGame);

            m_presenter.OnViewReady();
        }

        /// <summary>
        /// Only the text is applied here; the panel's other state comes from the stored work item
        /// and game once OnLoad runs.
        /// </summary>
        public void Initialize(InstallingGameWorkItem parentWorkItem, GameItem installingGame, string text, bool showAcctManagementLink)
        {
            m_parentWorkItem = parentWorkItem;
            m_installingGame = installingGame;

			DetailText = text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinalizePanel));
            this.linkLabelDetailText = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkLabelDetailText
            // 
            resources.ApplyResources(this.linkLabelDetailText, "linkLabelDetailText");
            this.linkLabelDetailText.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.linkLabelDetailText.Name = "linkLabelDetailText";
            this.linkLabelDetailText.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDetailText_LinkClicked);
            // 
            // FinalizePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.linkLabelDetailText);
            this.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Name = "FinalizePanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
