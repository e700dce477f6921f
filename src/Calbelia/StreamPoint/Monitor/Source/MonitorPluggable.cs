/*
 * Opens one monitor window for the pluggable: OnExecute builds the MainForm on first use or after
 * it was closed, brings it to the front and may type keystrokes from its first argument into it.
 * The form's Closed handler drops the reference so a fresh form is built next time, and OnClosing
 * closes any form still open.
 */
using System;
using System.Windows.Forms;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Core;

namespace Calbelia.StreamPoint.Monitor.Source
{
	/// <summary>
	///  Monitor tool as a Stream-Point pluggable object can be opened from StreamPoint console.
	/// </summary>
	public class MonitorPluggable:BasePluggable
	{	

		private MainForm		m_mainForm		= null;
		private Log				m_log			= null;

		public MonitorPluggable(IStreamPoint streamPoint)
			:base(streamPoint)
		{

			m_log = new Log();
		}
		public override void OnOpening()
		{
		}

		public override void OnExecute(object[] args)
		{
			try
			{
				if (null == m_mainForm)
				{
					m_mainForm = new MainForm(m_streamPointInstance); 

					// Without this handler, a closed form would be reused on the next execute.
					m_mainForm.Closed += new EventHandler(this.OnFormMainClosed);
				}

				m_mainForm.WindowState = FormWindowState.Normal;
				m_mainForm.Activate();
				m_mainForm.Show();

				if (args.Length > 0)
				{
					string keyStrokes = args[0] as string;

					// A null, non-string or empty first argument shows the form without sending
					// keys.
					if((null == keyStrokes) || (0 == keyStrokes.Length))
						return;
					SendKeyStrokes(m_mainForm, keyStrokes);
				}          
			}
			catch (Exception exception)
			{
				// Errors are logged and not rethrown to the caller.
				m_log.Error(true, exception);
			}

		}

		private void SendKeyStrokes(MainForm mainForm, string keyStrokes)
		{
			// Activating first sends the keystrokes to this form rather than the previously
			// focused window.
			mainForm.Activate();
			//Reduce risk of losing key strokes
			SendKeys.SendWait(keyStrokes);
		}
		public override void OnClosing()
		{
			if(null != m_mainForm)
				m_mainForm.Close();
		}

		private void OnFormMainClosed(object sender, EventArgs e)
		{
			m_mainForm = null;
		}

	}
}
