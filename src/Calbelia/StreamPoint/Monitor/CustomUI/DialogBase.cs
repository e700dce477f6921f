using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor.CustomUI
{
	/// <summary>
	/// Content of a dialog that Dialog.Show frames with OK and Cancel buttons; OnOK runs when the
	/// user accepts it.
	/// </summary>
	public class DialogBase : UserControl
	{
		public virtual void OnOK()
		{
		}
	}
}
