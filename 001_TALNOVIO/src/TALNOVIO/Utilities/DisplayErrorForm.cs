using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// A modal error box: the general text on top and, when there is one, the detail text in a
	/// scrollable box below it.
	/// </summary>
	public class DisplayErrorForm : Form
	{
		private Label m_generalErrorLabel;
		private TextBox m_detailErrorTextBox;
		private Button m_okButton;

		public DisplayErrorForm()
		{
			m_generalErrorLabel = new Label();
			m_generalErrorLabel.Dock = DockStyle.Top;
			m_generalErrorLabel.Padding = new Padding(8);
			m_generalErrorLabel.AutoSize = false;
			m_generalErrorLabel.Height = 64;

			m_detailErrorTextBox = new TextBox();
			m_detailErrorTextBox.Dock = DockStyle.Fill;
			m_detailErrorTextBox.Multiline = true;
			m_detailErrorTextBox.ReadOnly = true;
			m_detailErrorTextBox.ScrollBars = ScrollBars.Both;
			m_detailErrorTextBox.WordWrap = false;

			m_okButton = new Button();
			m_okButton.Text = "OK";
			m_okButton.DialogResult = DialogResult.OK;
			m_okButton.Dock = DockStyle.Bottom;

			Controls.Add(m_detailErrorTextBox);
			Controls.Add(m_okButton);
			Controls.Add(m_generalErrorLabel);

			AcceptButton = m_okButton;
			FormBorderStyle = FormBorderStyle.Sizable;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(480, 120);
		}

		public void SetGeneralErrorText(string text)
		{
			m_generalErrorLabel.Text = text;
		}

		/// <summary>
		/// Null hides the detail box.
		/// </summary>
		public void SetDetailErrorText(string text)
		{
			// A multiline text box breaks lines only at "\r\n".
			m_detailErrorTextBox.Text = text == null ? null : text.Replace("\r\n", "\n").Replace("\n", "\r\n");
			m_detailErrorTextBox.Visible = text != null;
			ClientSize = new Size(480, text != null ? 320 : 120);
		}
	}
}
