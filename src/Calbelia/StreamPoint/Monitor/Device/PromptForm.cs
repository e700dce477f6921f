/*
 * Builds a fixed dialog of three rows, each a text box with an X and a Y up-down field, and turns
 * the rows into TextItem values when TextItems is read. The layout is computed from LineCount, so
 * the form's height, the rows and the buttons all follow it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Asks for the three lines of a prompt and where each goes on the remote's screen.
	/// </summary>
	public class PromptForm : Form
	{
		private const int LineCount = 3;
		private TextBox[] m_texts = new TextBox[LineCount];
		private NumericUpDown[] m_xs = new NumericUpDown[LineCount];
		private NumericUpDown[] m_ys = new NumericUpDown[LineCount];

		public PromptForm()
		{
			Text = "Prompt";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			// Each row takes 28 pixels and 40 more leave room for the buttons: with three rows the
			// client area is 124 high and the buttons sit at 92.
			ClientSize = new Size(376, 40 + LineCount * 28);
			for (int i = 0; i < LineCount; i++)
			{
				int top = 8 + i * 28;
				m_texts[i] = new TextBox();
				m_texts[i].Location = new Point(8, top);
				m_texts[i].Size = new Size(216, 20);
				m_texts[i].Text = "Line " + (i + 1);
				m_xs[i] = NewCoordinate(232, top, 0);
				m_ys[i] = NewCoordinate(304, top, i * 16);
				Controls.AddRange(new Control[] { m_texts[i], m_xs[i], m_ys[i] });
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(216, ClientSize.Height - 32);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(296, ClientSize.Height - 32);
			Controls.AddRange(new Control[] { ok, cancel });
			// Enter and Escape click OK and Cancel, whose DialogResult closes a modal form with
			// that result.
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// The lines as typed, each at its location.
		/// </summary>
		public TextItem[] TextItems
		{
			get
			{
				// Each read builds a new array from the controls' current values, so read it after
				// the dialog returns OK.
				TextItem[] items = new TextItem[LineCount];
				for (int i = 0; i < LineCount; i++)
					items[i] = new TextItem(new Point((int)m_xs[i].Value, (int)m_ys[i].Value), m_texts[i].Text);
				return items;
			}
		}

		private NumericUpDown NewCoordinate(int left, int top, int value)
		{
			NumericUpDown coordinate = new NumericUpDown();
			coordinate.Location = new Point(left, top);
			coordinate.Size = new Size(64, 20);
			// The minimum stays at the control's default of zero, so each coordinate lies in 0 to
			// 255 and its cast to int above cannot overflow.
			coordinate.Maximum = 255;
			coordinate.Value = value;
			return coordinate;
		}
	}
}
