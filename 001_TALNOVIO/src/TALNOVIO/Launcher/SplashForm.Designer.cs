using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;
using TALNOVIO.Logging;
namespace TALNOVIO.Launcher
{
	[System.Diagnostics.DebuggerDisplay("SplashForm - WARNING: If you're on the main thread, DO NOT expand this object in the watch window (see comments)...")]
	public class SplashForm : AbstractSplashForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelStatus;
		private DotNetSkin.SkinControls.SkinButton buttonCancel;
		private TALNOVIO.Launcher.CustomControls.XpProgressBar progressBar;
		private LauncherApp.Controls.Grip grip1;
		public SplashForm()
		{
			bool hasRetried = false;
			while( true )
			{
				try
				{
					InitializeComponent();
					break;
				}
				catch( Exception ex )
				{
					//If we've already retried once, throw an exception.
					if( hasRetried )
					{
						throw ex;
					}

					//Otherwise, attempt to download the fonts that we need, and then sleep for a while to let the installation process complete.
					hasRetried = true;

					try
					{
						WebClient inet = new WebClient();
						String winPath = System.Environment.GetEnvironmentVariable( "SystemRoot" );
						inet.DownloadFile( "http://launcher.example/Fonts/verdana.ttf", "verdana.ttf" );
						inet.DownloadFile( "http://launcher.example/Fonts/arial.ttf", "arial.ttf" );
						inet.Dispose();
						String currentDir = Path.GetDirectoryName( System.Reflection.Assembly.GetEntryAssembly().CodeBase );
						currentDir = currentDir.Replace( "file:\\", "" );
						if( File.Exists( currentDir + "\\verdana.ttf" ) && ( !File.Exists( winPath + "\\Fonts\\verdana.ttf" ) ) )
						{
							File.Move( currentDir + "\\verdana.ttf", winPath + "\\Fonts\\verdana.ttf" );
						}

						if( File.Exists( currentDir + "\\arial.ttf" ) && ( !File.Exists( winPath + "\\Fonts\\arial.ttf" ) ) )
						{
							File.Move( currentDir + "\\arial.ttf", winPath + "\\Fonts\\arial.ttf" );
						}

						System.Threading.Thread.Sleep( 2000 );
					}
					catch( Exception moveException )
					{
						TALNOVIO.Logging.Logger.LogAndSwallowException( moveException );
						throw ex;
					}
				}
			}

			this.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIcon;
			this.labelStatus.Text = "";
			this.progressBar.Value = 0;

			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler( backgroundWorker_DoWork );
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( backgroundWorker_RunWorkerCompleted );
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler( backgroundWorker_ProgressChanged );
			this.buttonCancel.setButtonSkinImage( TALNOVIO.Launcher.Properties.Resources.ButtonImage );
			this.buttonCancel.ForeColor = System.Drawing.Color.White;
			this.buttonCancel.Text = TALNOVIO.Launcher.Resources.SR.SplashScreenCancelButton;

			int x = 86;
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
			gp.AddLine( new Point( 0, 0 ), new Point( this.Width, 0 ) );
			gp.AddLine( new Point( this.Width, 0 ), new Point( this.Width, this.Height - x ) );
			gp.AddArc( this.Width - x, this.Height - x, x, x, 0, 90 );
			gp.AddLine( new Point( this.Width - x, this.Height ), new Point( 0, this.Height ) );
			gp.AddLine( new Point( 0, this.Height ), new Point( 0, 0 ) );
			gp.CloseFigure();
			this.Region = new System.Drawing.Region( gp );
		}

		public override void DisableCancelButton()
		{
			if( this.InvokeRequired )
			{
				this.BeginInvoke( ( MethodInvoker )DisableCancelButton, null );
				return;
			}
			this.buttonCancel.Enabled = false;
		}

		public override void EnableCancelButton()
		{
			if( this.InvokeRequired )
			{
				this.BeginInvoke( ( MethodInvoker )EnableCancelButton, null );
				return;
			}
			this.buttonCancel.Enabled = true;
		}

		private void backgroundWorker_ProgressChanged( object sender, ProgressChangedEventArgs e )
		{
			SplashStatusTextItem item = ( SplashStatusTextItem )e.UserState;
			labelStatus.Text = item.Text;
			if( item.Progress.HasValue )
			{
				progressBar.Value = item.Progress.Value;
			}
		}

		private void backgroundWorker_RunWorkerCompleted( object sender,RunWorkerCompletedEventArgs e )
		{
			this.Close();
		}

		private void buttonCancel_Click( object sender, EventArgs e )
		{
			EnqueueStatusText( TALNOVIO.Launcher.Resources.SR.SplashScreenCancelling );
			OnCancelClicked( e );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.labelStatus = new System.Windows.Forms.Label();
			this.progressBar = new TALNOVIO.Launcher.CustomControls.XpProgressBar();
			this.buttonCancel = new DotNetSkin.SkinControls.SkinButton();
			this.grip1 = new LauncherApp.Controls.Grip();
			this.SuspendLayout();
			// 
			// labelStatus
			// 
			this.labelStatus.AutoSize = true;
			this.labelStatus.BackColor = System.Drawing.Color.Transparent;
			this.labelStatus.Font = new System.Drawing.Font( "Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
			this.labelStatus.ForeColor = System.Drawing.Color.White;
			this.labelStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelStatus.Location = new System.Drawing.Point( 17, 100 );
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size( 128, 13 );
			this.labelStatus.TabIndex = 1;
			this.labelStatus.Text = "Status Text <NoLoc>";
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.progressBar.BackColor = System.Drawing.Color.Transparent;
			this.progressBar.BackgroundColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 200 ) ) ) ), ( ( int )( ( ( byte )( 201 ) ) ) ), ( ( int )( ( ( byte )( 201 ) ) ) ), ( ( int )( ( ( byte )( 201 ) ) ) ) );
			this.progressBar.ColorText = System.Drawing.Color.Black;
			this.progressBar.EndColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 10 ) ) ) ), ( ( int )( ( ( byte )( 238 ) ) ) ), ( ( int )( ( ( byte )( 255 ) ) ) ) );
			this.progressBar.GlowColor = System.Drawing.Color.White;
			this.progressBar.HighlightColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 50 ) ) ) ), ( ( int )( ( ( byte )( 50 ) ) ) ), ( ( int )( ( ( byte )( 50 ) ) ) ) );
			this.progressBar.HighlightColorTopEnd = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 8 ) ) ) ), ( ( int )( ( ( byte )( 195 ) ) ) ), ( ( int )( ( ( byte )( 210 ) ) ) ) );
			this.progressBar.HighlightColorTopStart = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 90 ) ) ) ), ( ( int )( ( ( byte )( 255 ) ) ) ), ( ( int )( ( ( byte )( 242 ) ) ) ), ( ( int )( ( ( byte )( 211 ) ) ) ) );
			this.progressBar.Location = new System.Drawing.Point( 20, 82 );
			this.progressBar.Name = "progressBar";
			this.progressBar.RoundedCornerRadius = 5;
			this.progressBar.Size = new System.Drawing.Size( 370, 15 );
			this.progressBar.StartColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 8 ) ) ) ), ( ( int )( ( ( byte )( 195 ) ) ) ), ( ( int )( ( ( byte )( 210 ) ) ) ) );
			this.progressBar.TabIndex = 3;
			this.progressBar.TextShadowAlpha = 0;
			this.progressBar.Value = 45;
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.buttonCancel.Font = new System.Drawing.Font( "Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel );
			this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonCancel.Location = new System.Drawing.Point( 290, 131 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 100, 24 );
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.Visible = false;
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// grip1
			// 
			this.grip1.BackColor = System.Drawing.Color.Transparent;
			this.grip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grip1.Location = new System.Drawing.Point( 0, 0 );
			this.grip1.Name = "grip1";
			this.grip1.Size = new System.Drawing.Size( 413, 189 );
			this.grip1.TabIndex = 4;
			// 
			// SplashForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.SplashBackground;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size( 413, 189 );
			this.Controls.Add( this.progressBar );
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.labelStatus );
			this.Controls.Add( this.grip1 );
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximumSize = new System.Drawing.Size( 413, 189 );
			this.MinimumSize = new System.Drawing.Size( 413, 189 );
			this.Name = "SplashForm";
			this.Text = "PriraVio Launcher";
			this.ResumeLayout( false );
			this.PerformLayout();

		}
	}
}
