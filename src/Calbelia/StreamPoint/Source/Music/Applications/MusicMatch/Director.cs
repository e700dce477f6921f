/*
 * Sends numbered commands to the player through its remote object and turns the window messages
 * that come back into answers or events. Register hooks OnMessage to the dispatcher under the
 * remote's message name and registers the dispatcher's window with the remote. Request files a
 * waiting Answer under the command number, posts the command and blocks until OnMessage finds that
 * number and sets the answer, or until the timeout passes. Messages for which no request waits are
 * raised as player events.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Win32;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// IDirector over Musicmatch's remote object. Its window is the process's message dispatcher:
	/// an answer comes back under the number of the command it answers, a notification under its
	/// own number (Notifications). One request of a number waits at a time.
	/// </summary>
	public class Director : Disposable, IDirector
	{
		[NonSerialized]
		private static Log Log = new Log();

		private ISupportRemote m_remote;
		private string m_message;
		/// <summary>
		/// Waiting requests keyed by command number; locked because Request adds and removes
		/// entries while OnMessage reads them.
		/// </summary>
		private readonly Hashtable m_answers = new Hashtable();

		public Director(ISupportRemote remote)
		{
			m_remote = remote;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_remote != null)
			{
				// The handler is removed only when Register has taken a message name.
				if (m_message != null)
					WindowMessageDispatcher.RemoveEvent(m_message, new WindowMessageHandler(OnMessage));
				m_remote.Dispose();
				m_remote = null;
			}
		}

		public void Register()
		{
			m_message = m_remote.InteropWindowMessage;
			WindowMessageDispatcher.AddEvent(m_message, new WindowMessageHandler(OnMessage));
			m_remote.RegisterInteropWindow(Window);
			Raise(Launched, EventArgs.Empty);
		}

		public void Post(int cmd)
		{
			m_remote.AsyncCommand(Window, cmd);
		}

		public void Post(int cmd, string data)
		{
			m_remote.AsyncCommandWithData(Window, cmd, data);
		}

		public void Send(int cmd, string data, int timeout)
		{
			Request(cmd, data, timeout);
		}

		public string Get(int cmd, int timeout)
		{
			return Request(cmd, null, timeout);
		}

		public string Get(int cmd, string data, int timeout)
		{
			return Request(cmd, data, timeout);
		}

		public event EventHandler Playing;
		public event StreamingEventHandler Streaming;
		public event EventHandler Paused;
		public event EventHandler Stopped;
		public event EventHandler Finished;
		public event ErrorEventHandler Error;
		public event EventHandler Launched;
		public event EventHandler Closed;

		private static IWin32Window Window
		{
			get { return WindowMessageDispatcher.Window; }
		}

		private class Answer
		{
			public readonly ManualResetEvent Received = new ManualResetEvent(false);
			public string Data;
		}

		private string Request(int cmd, string data, int timeout)
		{
			Answer answer = new Answer();
			lock (m_answers)
			{
				// Filed before the command is posted, so an answer that comes back at once still
				// finds its entry.
				m_answers[cmd] = answer;
			}
			try
			{
				if (data == null)
					Post(cmd);
				else
					Post(cmd, data);
				// Send waits here as well and ignores the returned text.
				if (!answer.Received.WaitOne(timeout, false))
					throw new Calbelia.TimeoutException(string.Format("Musicmatch command {0}", cmd));
				return answer.Data;
			}
			finally
			{
				lock (m_answers)
				{
					// Removed on every exit, timeout included, so a late answer finds no entry,
					// matches no notification case and is only logged.
					m_answers.Remove(cmd);
				}
			}
		}

		private void OnMessage(ref Message m, ref bool callDefWndProc)
		{
			int code = m.LParam.ToInt32();
			int handle = m.WParam.ToInt32();
			// Dispose sets the field to null; from then on, messages are ignored.
			ISupportRemote remote = m_remote;
			if (remote == null)
				return;
			// A WParam of 0 means no data; otherwise the text is fetched from the remote by that
			// handle.
			string data = handle == 0 ? null : remote.RetrieveData(handle);
			Answer answer;
			lock (m_answers)
			{
				answer = (Answer)m_answers[code];
			}
			if (answer != null)
			{
				answer.Data = data;
				answer.Received.Set();
				return;
			}
			Log.Verbose("Musicmatch notification {0} {1}", code, data);
			switch (code)
			{
				case Notifications.Playing: Raise(Playing, EventArgs.Empty); break;
				case Notifications.Paused: Raise(Paused, EventArgs.Empty); break;
				case Notifications.Stopped: Raise(Stopped, EventArgs.Empty); break;
				case Notifications.Finished: Raise(Finished, EventArgs.Empty); break;
				case Notifications.Closed: Raise(Closed, EventArgs.Empty); break;
				case Notifications.Error:
					if (Error != null)
						Error(this, new ErrorEventArgs(data));
					break;
				case Notifications.Streaming:
					// Example: "240;120;Artist;Genre" gives a duration of 240 and 120 remaining
					// seconds, plus the artist and the genre; with fewer than four fields nothing
					// is raised.
					string[] fields = (data == null ? "" : data).Split(';');
					if (Streaming != null && fields.Length >= 4)
						Streaming(this, new StreamingEventArgs(fields[2], fields[3], Convert.ToInt32(fields[0]), Convert.ToInt32(fields[1])));
					break;
			}
		}

		private void Raise(EventHandler handlers, EventArgs e)
		{
			if (handlers != null)
				handlers(this, e);
		}
	}
}
