/*
 * A hand-driven test harness for NotificationManager. The constructor seeds the manager with three
 * games and fills the combo boxes. Each checkbox copies its state straight into a manager flag.
 * The game combo box chooses which game the other two combo boxes show and edit.
 */
using System;
using System.Windows.Forms;
using TALNOVIO.Launcher.Notification;

namespace TALNOVIO.Launcher.Testing
{
    public class NotificationTestForm : Form
    {
        #region temp
        private string[] _gameNames = { "Dungeon Runners", "Exteel", "Tabula Rasa" };
        private string[] _gameVersions = { "1.0.0.0", "1.0.0.1", "2.0.0.0" };
        /// <summary>
        /// Resolves the enum by its full name string, which Type.GetType searches for in the
        /// calling assembly and mscorlib, so the list holds the PatchState member names in
        /// declaration order.
        /// </summary>
        private string[] _patchStates = Enum.GetNames(Type.GetType("TALNOVIO.Launcher.Notification.PatchState"));

        private NotificationManager _manager = new NotificationManager();
        #endregion


        public NotificationTestForm()
        {
            InitializeComponent();

            foreach (string gameName in _gameNames)
            {
                // The id is the name with a prefix, e.g. "Unique Id Exteel". Every game starts
                // with NextVersion 1.0.0.0.
                Game game = new Game("Unique Id " + gameName, gameName);
                game.NextVersion = new Version(_gameVersions[0]);
                _manager.Games.Add(game);
                selectedGameComboBox.Items.Add(gameName);
            }

            foreach (string version in _gameVersions)
            {
                nextVersionComboBox.Items.Add(version);
            }

            foreach (string state in _patchStates)
            {
                patchStateComboBox.Items.Add(state);
            }

            // Setting the index raises SelectedIndexChanged, which fills the version and state
            // boxes from the first game. This must come after all items are added, or those
            // SelectedItem assignments find no match.
            selectedGameComboBox.SelectedIndex = 0;
        }

        #region events
        private void autoApplyUpdatesActiveCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _manager.AutoApplyUpdatesActive = autoApplyUpdatesActiveCheckBox.Checked;
        }

        private void autoDownloadUpdatesActiveCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _manager.AutoDownloadUpdatesActive = autoDownloadUpdatesActiveCheckBox.Checked;
        }

        private void idleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _manager.Idle = idleCheckBox.Checked;
        }

        private void selectedGameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Games are looked up by the display name, so the combo text must equal the name given
            // to the Game constructor.
            Game game = _manager.Games[(string)selectedGameComboBox.SelectedItem];
            nextVersionComboBox.SelectedItem = game.NextVersion.ToString();
            patchStateComboBox.SelectedItem = Enum.GetName(Type.GetType("TALNOVIO.Launcher.Notification.PatchState"), game.PatchState);
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a user choice, so the programmatic syncing above
        /// never writes back into the game.
        /// </summary>
        private void nextVersionComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Game game = _manager.Games[(string)selectedGameComboBox.SelectedItem];
            game.NextVersion = new Version((string)nextVersionComboBox.SelectedItem);
        }

        private void patchStateComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Game game = _manager.Games[(string)selectedGameComboBox.SelectedItem];
            // Enum.Parse turns the chosen member name back into the PatchState value.
            game.PatchState = (PatchState)Enum.Parse(Type.GetType("TALNOVIO.Launcher.Notification.PatchState"), (string)patchStateComboBox.SelectedItem);
        }
        #endregion

        #region Windows Forms
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private CheckBox autoApplyUpdatesActiveCheckBox;
        private CheckBox autoDownloadUpdatesActiveCheckBox;
        private CheckBox idleCheckBox;
        private GroupBox gameInfoGroupBox;
        private Label selectedGameLabel;
        private ComboBox selectedGameComboBox;
        private Label nextVersionLabel;
        private ComboBox nextVersionComboBox;
        private Label patchStateLabel;
        private ComboBox patchStateComboBox;
        private void InitializeComponent()
        {
            this.autoApplyUpdatesActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.autoDownloadUpdatesActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.idleCheckBox = new System.Windows.Forms.CheckBox();
            this.gameInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.patchStateLabel = new System.Windows.Forms.Label();
            this.patchStateComboBox = new System.Windows.Forms.ComboBox();
            this.nextVersionComboBox = new System.Windows.Forms.ComboBox();
            this.nextVersionLabel = new System.Windows.Forms.Label();
            this.selectedGameLabel = new System.Windows.Forms.Label();
            this.selectedGameComboBox = new System.Windows.Forms.ComboBox();
            this.gameInfoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // autoApplyUpdatesActiveCheckBox
            // 
            this.autoApplyUpdatesActiveCheckBox.AutoSize = true;
            this.autoApplyUpdatesActiveCheckBox.Location = new System.Drawing.Point(12, 12);
            this.autoApplyUpdatesActiveCheckBox.Name = "autoApplyUpdatesActiveCheckBox";
            this.autoApplyUpdatesActiveCheckBox.Size = new System.Drawing.Size(153, 17);
            this.autoApplyUpdatesActiveCheckBox.TabIndex = 0;
            this.autoApplyUpdatesActiveCheckBox.Text = "Auto-Apply Updates Active";
            this.autoApplyUpdatesActiveCheckBox.UseVisualStyleBackColor = true;
            this.autoApplyUpdatesActiveCheckBox.CheckedChanged += new System.EventHandler(this.autoApplyUpdatesActiveCheckBox_CheckedChanged);
            // 
            // autoDownloadUpdatesActiveCheckBox
            // 
            this.autoDownloadUpdatesActiveCheckBox.AutoSize = true;
            this.autoDownloadUpdatesActiveCheckBox.Location = new System.Drawing.Point(12, 35);
            this.autoDownloadUpdatesActiveCheckBox.Name = "autoDownloadUpdatesActiveCheckBox";
            this.autoDownloadUpdatesActiveCheckBox.Size = new System.Drawing.Size(175, 17);
            this.autoDownloadUpdatesActiveCheckBox.TabIndex = 1;
            this.autoDownloadUpdatesActiveCheckBox.Text = "Auto-Download Updates Active";
            this.autoDownloadUpdatesActiveCheckBox.UseVisualStyleBackColor = true;
            this.autoDownloadUpdatesActiveCheckBox.CheckedChanged += new System.EventHandler(this.autoDownloadUpdatesActiveCheckBox_CheckedChanged);
            // 
            // idleCheckBox
            // 
            this.idleCheckBox.AutoSize = true;
            this.idleCheckBox.Location = new System.Drawing.Point(12, 58);
            this.idleCheckBox.Name = "idleCheckBox";
            this.idleCheckBox.Size = new System.Drawing.Size(43, 17);
            this.idleCheckBox.TabIndex = 2;
            this.idleCheckBox.Text = "Idle";
            this.idleCheckBox.UseVisualStyleBackColor = true;
            this.idleCheckBox.CheckedChanged += new System.EventHandler(this.idleCheckBox_CheckedChanged);
            // 
            // gameInfoGroupBox
            // 
            this.gameInfoGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gameInfoGroupBox.Controls.Add(this.patchStateLabel);
            this.gameInfoGroupBox.Controls.Add(this.patchStateComboBox);
            this.gameInfoGroupBox.Controls.Add(this.nextVersionComboBox);
            this.gameInfoGroupBox.Controls.Add(this.nextVersionLabel);
            this.gameInfoGroupBox.Controls.Add(this.selectedGameLabel);
            this.gameInfoGroupBox.Controls.Add(this.selectedGameComboBox);
            this.gameInfoGroupBox.Location = new System.Drawing.Point(12, 81);
            this.gameInfoGroupBox.Name = "gameInfoGroupBox";
            this.gameInfoGroupBox.Size = new System.Drawing.Size(296, 142);
            this.gameInfoGroupBox.TabIndex = 3;
            this.gameInfoGroupBox.TabStop = false;
            this.gameInfoGroupBox.Text = "Game Info";
            // 
            // patchStateLabel
            // 
            this.patchStateLabel.AutoSize = true;
            this.patchStateLabel.Location = new System.Drawing.Point(6, 76);
            this.patchStateLabel.Name = "patchStateLabel";
            this.patchStateLabel.Size = new System.Drawing.Size(64, 13);
            this.patchStateLabel.TabIndex = 5;
            this.patchStateLabel.Text = "Patch state:";
            // 
            // patchStateComboBox
            // 
            this.patchStateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.patchStateComboBox.FormattingEnabled = true;
            this.patchStateComboBox.Location = new System.Drawing.Point(93, 73);
            this.patchStateComboBox.Name = "patchStateComboBox";
            this.patchStateComboBox.Size = new System.Drawing.Size(197, 21);
            this.patchStateComboBox.TabIndex = 4;
            this.patchStateComboBox.SelectionChangeCommitted += new System.EventHandler(this.patchStateComboBox_SelectionChangeCommitted);
            // 
            // nextVersionComboBox
            // 
            this.nextVersionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.nextVersionComboBox.FormattingEnabled = true;
            this.nextVersionComboBox.Location = new System.Drawing.Point(93, 46);
            this.nextVersionComboBox.Name = "nextVersionComboBox";
            this.nextVersionComboBox.Size = new System.Drawing.Size(197, 21);
            this.nextVersionComboBox.TabIndex = 3;
            this.nextVersionComboBox.SelectionChangeCommitted += new System.EventHandler(this.nextVersionComboBox_SelectionChangeCommitted);
            // 
            // nextVersionLabel
            // 
            this.nextVersionLabel.AutoSize = true;
            this.nextVersionLabel.Location = new System.Drawing.Point(6, 49);
            this.nextVersionLabel.Name = "nextVersionLabel";
            this.nextVersionLabel.Size = new System.Drawing.Size(69, 13);
            this.nextVersionLabel.TabIndex = 2;
            this.nextVersionLabel.Text = "Next version:";
            // 
            // selectedGameLabel
            // 
            this.selectedGameLabel.AutoSize = true;
            this.selectedGameLabel.Location = new System.Drawing.Point(6, 22);
            this.selectedGameLabel.Name = "selectedGameLabel";
            this.selectedGameLabel.Size = new System.Drawing.Size(81, 13);
            this.selectedGameLabel.TabIndex = 1;
            this.selectedGameLabel.Text = "Selected game:";
            // 
            // selectedGameComboBox
            // 
            this.selectedGameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedGameComboBox.FormattingEnabled = true;
            this.selectedGameComboBox.Location = new System.Drawing.Point(93, 19);
            this.selectedGameComboBox.Name = "selectedGameComboBox";
            this.selectedGameComboBox.Size = new System.Drawing.Size(197, 21);
            this.selectedGameComboBox.TabIndex = 0;
            this.selectedGameComboBox.SelectedIndexChanged += new System.EventHandler(this.selectedGameComboBox_SelectedIndexChanged);
            // 
            // NotificationTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 235);
            this.Controls.Add(this.gameInfoGroupBox);
            this.Controls.Add(this.idleCheckBox);
            this.Controls.Add(this.autoDownloadUpdatesActiveCheckBox);
            this.Controls.Add(this.autoApplyUpdatesActiveCheckBox);
            this.Name = "NotificationTestForm";
            this.Text = "Notification Test Form";
            this.gameInfoGroupBox.ResumeLayout(false);
            this.gameInfoGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
