/*
 * Collects three hexadecimal numbers for a read of the remote's memory: a base address up to
 * 0xFFFF, and an offset and a length each up to 0xFF. AddField builds each label and field row,
 * and the three properties convert the fields' current values to int when they are read after the
 * dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Asks where to read the remote's physical memory: the page's physical base address, the
	/// offset in the page and how many bytes.
	/// </summary>
	public class ReadDataForm : Form
	{
		private NumericUpDown m_physicalBaseAddressNumericUpDown;
		private NumericUpDown m_offsetNumericUpDown;
		private NumericUpDown m_lengthNumericUpDown;

		public ReadDataForm()
		{
			Text = "Read Data";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(256, 128);
			// Rows sit 28 pixels apart, at 8, 36 and 64, and the buttons sit below them at 96;
			// length defaults to 0x10 bytes, while the base address and offset default to zero.
			m_physicalBaseAddressNumericUpDown = AddField("Physical base address", 8, 0xFFFF, 0);
			m_offsetNumericUpDown = AddField("Offset", 36, 0xFF, 0);
			m_lengthNumericUpDown = AddField("Length", 64, 0xFF, 16);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(96, 96);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(176, 96);
			Controls.AddRange(new Control[] { okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		public int PhysicalBaseAddress
		{
			// Convert.ToInt32 of the decimal value; the caps set in AddField keep it well within
			// int range.
			get { return Convert.ToInt32(m_physicalBaseAddressNumericUpDown.Value); }
		}

		public int Offset
		{
			get { return Convert.ToInt32(m_offsetNumericUpDown.Value); }
		}

		public int Length
		{
			get { return Convert.ToInt32(m_lengthNumericUpDown.Value); }
		}

		private NumericUpDown AddField(string text, int top, int maximum, int value)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(8, top);
			label.Size = new Size(136, 20);
			NumericUpDown field = new NumericUpDown();
			// The field shows and parses base 16, so typing 1F means 31.
			field.Hexadecimal = true;
			field.Maximum = maximum;
			field.Value = value;
			field.Location = new Point(152, top);
			field.Size = new Size(96, 20);
			Controls.AddRange(new Control[] { label, field });
			return field;
		}
	}
}
