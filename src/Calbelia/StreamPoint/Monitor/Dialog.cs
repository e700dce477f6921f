/*
 * Wraps a DialogBase in a temporary form with an OK and Cancel bar docked at the bottom, shows it
 * modally and returns the result of the button used, with OK running the content's OnOK first.
 */
using System.Drawing;
using System.Windows.Forms;

using Calbelia.StreamPoint.Monitor.CustomUI;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Shows a DialogBase modally in a frame with OK and Cancel buttons.
	/// </summary>
	public sealed class Dialog
	{
		private Dialog()
		{
		}

		/// <summary>
		/// OK calls the content's OnOK before the frame closes.
		/// </summary>
		public static DialogResult Show(DialogBase content)
		{
			using (Form frame = new Form())
			{
				Button ok = new Button();
				Button cancel = new Button();
				Panel buttons = new Panel();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				buttons.Dock = DockStyle.Bottom;
				// The bar is one button high plus 8 pixels above and below.
				buttons.Height = ok.Height + 16;
				ok.Location = new Point(8, 8);
				cancel.Location = new Point(ok.Right + 8, 8);
				buttons.Controls.AddRange(new Control[] { ok, cancel });

				// The title falls back to the control's Name when its Text is empty.
				frame.Text = content.Text.Length > 0 ? content.Text : content.Name;
				frame.ClientSize = new Size(content.Width, content.Height + buttons.Height);
				frame.AcceptButton = ok;
				frame.CancelButton = cancel;
				frame.StartPosition = FormStartPosition.CenterParent;
				content.Dock = DockStyle.Fill;
				frame.Controls.Add(content);
				frame.Controls.Add(buttons);
				// Enter clicks OK as well through AcceptButton, so OnOK runs for either.
				ok.Click += delegate { content.OnOK(); };

				DialogResult result = frame.ShowDialog();
				// The content is taken out before the using block disposes the frame, because
				// disposing a form disposes its child controls; the caller's DialogBase stays
				// usable.
				frame.Controls.Remove(content);
				return result;
			}
		}
	}
}
