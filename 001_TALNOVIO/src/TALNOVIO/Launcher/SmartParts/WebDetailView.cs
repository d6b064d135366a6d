/*
 * Shows a page in an embedded browser and reloads it every thirty minutes, but only while the main
 * form is not minimized and the user is not idle. A timer tick that cannot reload leaves a
 * pending-refresh flag set, and the idle timer's change event performs the reload once the user
 * becomes active again. The Url and CanNavigate properties together decide when the browser
 * actually navigates to the stored address.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TALNOVIO.Launcher.Presenters;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2;

namespace TALNOVIO.Launcher.SmartParts
{
	[SmartPart]
	public class WebDetailView : System.Windows.Forms.UserControl
	{
		#region field Members

		private WebDetailPresenter m_presenter;
		private System.Windows.Forms.Timer m_timer;
		private IdleTimer m_idleTimer;
		private bool m_needToRefresh;
		protected bool m_browserVisibleUntilFirstDocumentCompleted;
		private ExtendedWebBrowser m_webBrowser;
		private System.Uri m_Url;
		private System.ComponentModel.Container components = null;
		private bool m_canNavigate = true;
		#endregion

		#region	Constructors / Destructors

		public WebDetailView()
		{
			//This call is required by the WinForm Designer.
			InitializeComponent();

			//
			//	This constructor is required by the WinForm designer for design-time
			//	editing.	Provide this message in case end-users try to call this
			//	constructor at run-time.
			//
			if (!this.DesignMode)
				throw new InvalidOperationException("This constructor is for design-time only.  Use the constructor that takes a WorkItem instead.");
		}

		public WebDetailView(LauncherWorkItem rootWorkItem, bool browserVisibleUntilFirstDocumentCompleted, IdleTimer idleTimer)
		{
			//This call is required by the WinForm Designer.
			InitializeComponent();

			m_browserVisibleUntilFirstDocumentCompleted = browserVisibleUntilFirstDocumentCompleted;
			m_idleTimer = idleTimer;
			m_idleTimer.UserIdleChanged += new EventHandler<IdleTimeArgs>(m_idleTimer_UserIdleChanged);

			m_webBrowser.StartNewWindow += new EventHandler<BrowserExtendedNavigatingEventArgs>(m_webBrowser_StartNewWindow);
			m_webBrowser.ErrorURL = Constants.LauncherErrorURL;
			m_presenter = new WebDetailPresenter(this, rootWorkItem);
			m_timer = new System.Windows.Forms.Timer();
			m_timer.Interval = (int)TimeSpan.FromMinutes(30).TotalMilliseconds;
			m_timer.Tick += new EventHandler(m_timer_Tick);
			// When the flag is false, the browser starts hidden; the DocumentCompleted handler
			// shows it after the first finished page and then unhooks itself, so this happens
			// once.
			if(!m_browserVisibleUntilFirstDocumentCompleted)
			{
				m_webBrowser.Visible = false;
				m_webBrowser.DocumentCompleted += m_webBrowser_DocumentCompleted;
			}
		}

		void m_idleTimer_UserIdleChanged(object sender, IdleTimeArgs e)
		{
			// Only a refresh left pending by a tick is run here, and only when the user becomes
			// active; going idle does nothing.
			if(!m_idleTimer.IsUserIdle && m_needToRefresh)
				RefreshPage();
		}

		void m_webBrowser_StartNewWindow(object sender, BrowserExtendedNavigatingEventArgs e)
		{
			// Each URL that opens a new window is logged against the ID of the current launcher
			// item.
			m_presenter.WorkItem.MetricsLogger.LinkVisited(m_presenter.WorkItem.CurrentLauncherItem.ID, e.Url.ToString());
		}

		void m_timer_Tick(object sender, EventArgs e)
		{
			m_needToRefresh = true;
			RefreshPage();
		}

		void m_webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			if(!m_browserVisibleUntilFirstDocumentCompleted && !m_webBrowser.Visible)
			{
				m_webBrowser.Visible = true;
				m_webBrowser.DocumentCompleted -= m_webBrowser_DocumentCompleted;
			}
		}

		public void RefreshPage()
		{
			if((m_presenter.WorkItem.MainForm.WindowState != FormWindowState.Minimized) && !m_idleTimer.IsUserIdle)
			{
				m_needToRefresh = false;
				// If the browser has left the stored address, for example by following a link, it
				// navigates back to it; otherwise it reloads the page completely rather than from
				// the cache.
				if(m_webBrowser.Url != m_Url)
				{
					m_webBrowser.Url = m_Url;
				}
				else
				{
					m_webBrowser.Refresh(WebBrowserRefreshOption.Completely);
				}
			}
			// The timer restarts on both paths, so the next tick comes thirty minutes after this
			// call; when the reload was skipped, m_needToRefresh stays true for the idle handler.
			m_timer.Stop();
			m_timer.Start();
		}

		public bool CanNavigate
		{
			get
			{
				return(m_canNavigate);
			}
			set
			{
				if(m_canNavigate != value)
				{
					m_canNavigate = value;
					// Turning navigation back on catches up to a URL that was set while navigation
					// was off.
					if(m_canNavigate && (m_webBrowser.Url != m_Url))
						m_webBrowser.Url = m_Url;
				}
			}
		}

		public Uri Url
		{
			get
			{
				return(m_Url);
			}
			set
			{
				m_Url = value;

				// While navigation is off, the address is only stored, and the timer is not
				// restarted.
				if(CanNavigate)
				{
					m_webBrowser.Url = m_Url;
					m_timer.Stop();
					m_timer.Start();
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The timer is not held in components, so it is stopped and disposed here.
				if (m_timer != null)
				{
					m_timer.Stop();
					m_timer.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region	Component Designer generated code
		/// <summary>
		///	Required method for Designer support - do not modify
		///	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_webBrowser = new TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2.ExtendedWebBrowser();
			this.SuspendLayout();
			// 
			// m_webBrowser
			// 
			this.m_webBrowser.AllowWebBrowserDrop = false;
			this.m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_webBrowser.IsWebBrowserContextMenuEnabled = false;
			this.m_webBrowser.Location = new System.Drawing.Point(0, 0);
			this.m_webBrowser.Margin = new System.Windows.Forms.Padding(0);
			this.m_webBrowser.MinimumSize = new System.Drawing.Size(27, 25);
			this.m_webBrowser.Name = "m_webBrowser";
			this.m_webBrowser.ScriptErrorsSuppressed = true;
			this.m_webBrowser.ScrollBarsEnabled = false;
			this.m_webBrowser.Size = new System.Drawing.Size(641, 550);
			this.m_webBrowser.TabIndex = 0;
			// 
			// WebDetailView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_webBrowser);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "WebDetailView";
			this.Size = new System.Drawing.Size(641, 550);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
