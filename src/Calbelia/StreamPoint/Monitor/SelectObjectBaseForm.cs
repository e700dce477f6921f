using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Asks for the object a pointer property is to point at, by its virtual address.
	/// </summary>
	public class SelectObjectBaseForm : Form
	{
		private TextBox m_addressTextBox = new TextBox();

		public SelectObjectBaseForm()
		{
			Text = "Select an object";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(320, 72);
			Label label = new Label();
			label.Text = "Virtual address";
			label.Location = new Point(8, 10);
			label.Size = new Size(96, 20);
			m_addressTextBox.Location = new Point(112, 8);
			m_addressTextBox.Size = new Size(200, 20);
			m_addressTextBox.Text = "0x000000";
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(152, 40);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(236, 40);
			Controls.AddRange(new Control[] { label, m_addressTextBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>
		/// The property's new value, as the property grid shows it.
		/// </summary>
		public object Result
		{
			get { return "[0x" + System.Convert.ToInt32(m_addressTextBox.Text.Replace("0x", ""), 16).ToString("X06") + "]"; }
		}
	}
}
