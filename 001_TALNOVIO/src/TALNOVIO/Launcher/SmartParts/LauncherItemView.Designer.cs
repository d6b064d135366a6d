namespace TALNOVIO.Launcher.SmartParts
{
    partial class LauncherItemView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList( this.components );
            this.gameControlPanel1 = new GameControlPanel();
            this.m_treeView = new LauncherTreeView();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size( 16, 16 );
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gameControlPanel1
            // 
            this.gameControlPanel1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.gameControlPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gameControlPanel1.BackColor = System.Drawing.Color.Transparent;
            this.gameControlPanel1.DetailOperationStateText = "";
            this.gameControlPanel1.DetailProgress = 0;
            this.gameControlPanel1.DetailProgressText = null;
            this.gameControlPanel1.LastUpdatedDate = null;
            this.gameControlPanel1.Location = new System.Drawing.Point( 9, 374 );
            this.gameControlPanel1.Name = "gameControlPanel1";
            this.gameControlPanel1.OverallOperationStateText = "";
            this.gameControlPanel1.OverallProgress = 0;
            this.gameControlPanel1.OverallProgressText = null;
            this.gameControlPanel1.Size = new System.Drawing.Size( 188, 94 );
            this.gameControlPanel1.TabIndex = 1;
            this.gameControlPanel1.WatchedProgressNotifier = null;
            // 
            // m_treeView
            // 
            this.m_treeView.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_treeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.m_treeView.Font = new System.Drawing.Font( "Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
            this.m_treeView.FullRowSelect = true;
            this.m_treeView.HotTracking = true;
            this.m_treeView.ItemHeight = 20;
            this.m_treeView.Location = new System.Drawing.Point( 0, 21 );
            this.m_treeView.Name = "m_treeView";
            this.m_treeView.ShowNodeToolTips = true;
            this.m_treeView.Size = new System.Drawing.Size( 197, 352 );
            this.m_treeView.TabIndex = 0;
            // 
            // LauncherItemView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add( this.gameControlPanel1 );
            this.Controls.Add( this.m_treeView );
            this.DoubleBuffered = true;
            this.Name = "LauncherItemView";
            this.Size = new System.Drawing.Size( 205, 491 );
            this.ResumeLayout( false );

        }

        #endregion

        private LauncherTreeView m_treeView;
        private GameControlPanel gameControlPanel1;
        private System.Windows.Forms.ImageList imageList1;
    }
}
