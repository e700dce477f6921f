using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.UI.Extensions
{
	/// <summary>
	/// A modal window that shows a tutorial text once, with a "don't show again" box that the
	/// caller reads back after <see cref="Form.ShowDialog()"/> to decide whether to show it again.
	/// </summary>
	public class TutorialWindow : Form
	{
		private Label m_message;
		private CheckBox m_dontShowAgain;
		private Button m_ok;

		public TutorialWindow(string message, string caption)
		{
			m_message = new Label();
			m_message.Text = message;
			m_message.Location = new Point(12, 12);
			m_message.Size = new Size(360, 100);

			m_dontShowAgain = new CheckBox();
			m_dontShowAgain.Text = "Don't show this message again";
			m_dontShowAgain.Location = new Point(12, 120);
			m_dontShowAgain.Size = new Size(250, 24);

			m_ok = new Button();
			m_ok.Text = "OK";
			m_ok.DialogResult = DialogResult.OK;
			m_ok.Location = new Point(297, 120);

			Text = caption;
			ClientSize = new Size(384, 156);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			AcceptButton = m_ok;
			Controls.AddRange(new Control[] { m_message, m_dontShowAgain, m_ok });
		}

		/// <summary>True when the user ticked the box: the tutorial is not to be shown any more.</summary>
		public bool DontShowAgain
		{
			get { return m_dontShowAgain.Checked; }
		}
	}
}
