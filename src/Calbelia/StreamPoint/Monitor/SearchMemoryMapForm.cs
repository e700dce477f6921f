/*
 * A fixed-size dialog with one text box and two buttons. Search closes it with DialogResult.OK and
 * Cancel closes it with DialogResult.Cancel; Enter and Escape press them through AcceptButton and
 * CancelButton. The caller reads TextToBeSearched after ShowDialog returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Asks for the text to look for in the memory map's nodes.
	/// </summary>
	public class SearchMemoryMapForm : Form
	{
		private TextBox m_textBox = new TextBox();

		public SearchMemoryMapForm()
		{
			Text = "Search the memory map";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(320, 72);
			m_textBox.Location = new Point(8, 8);
			m_textBox.Size = new Size(304, 20);
			Button okButton = new Button();
			okButton.Text = "Search";
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(152, 40);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(236, 40);
			Controls.AddRange(new Control[] { m_textBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>
		/// Reads the text box live, so a value is there even after Cancel; the caller must check
		/// the dialog result itself.
		/// </summary>
		public string TextToBeSearched
		{
			get { return m_textBox.Text; }
		}
	}
}
