using System;
using System.Windows.Forms;

namespace Calbelia.Windows.Forms
{
	/// <summary>
	/// Services around the program's windows.
	/// </summary>
	public sealed class ControlServices
	{
		private ControlServices() {}

		/// <summary>
		/// The hidden form of the program's user-interface thread, which other threads invoke
		/// on. It is made, with its handle, by the first call of <see cref="Instance"/>, which
		/// must come from that thread.
		/// </summary>
		public sealed class MainForm : Form
		{
			private static MainForm s_instance;
			private static readonly object s_lock = new object();

			private MainForm()
			{
				ShowInTaskbar = false;
				Text = "StreamPoint";
				CreateHandle();
			}

			public static Form Instance
			{
				get
				{
					lock (s_lock)
					{
						if (s_instance == null)
							s_instance = new MainForm();
						return s_instance;
					}
				}
			}
		}
	}
}
