/*
 * Republishes two events of Microsoft.Win32.SystemEvents as static events of its own. Each event
 * subscribes to the underlying system event only when its first handler is added, and unsubscribes
 * when its last handler is removed, under a shared lock. The session-switch reason is mapped onto
 * SessionEventType. QuerySuspend is raised only for the Suspend power mode.
 */
using System;

namespace Calbelia.Win32
{
	/// <summary>
	/// Session events of the system (user switch, lock, suspend...), handed on from
	/// <see cref="Microsoft.Win32.SystemEvents"/>.
	/// </summary>
	public sealed class SystemEvents
	{
		private SystemEvents() {}

		public enum SessionEventType
		{
			SwitchUser,
			SessionActive,
			SessionLock,
			SessionSuspended
		}

		public class SessionEventArgs : EventArgs
		{
			private SessionEventType m_eventType;

			public SessionEventArgs(SessionEventType eventType)
			{
				m_eventType = eventType;
			}

			public SessionEventType EventType { get { return m_eventType; } }

			/// <summary>
			/// Read from the current process each time the property is accessed, not stored when
			/// the args are created.
			/// </summary>
			public int SessionId { get { return System.Diagnostics.Process.GetCurrentProcess().SessionId; } }
		}

		public delegate void SessionEventHandler(object sender, SessionEventArgs e);

		private static SessionEventHandler s_sessionEvent;
		private static readonly object s_lock = new object();

		public static event SessionEventHandler SessionEvent
		{
			add
			{
				lock (s_lock)
				{
					// Subscribing only on the first handler keeps the system event from being
					// attached more than once.
					if (s_sessionEvent == null)
						Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(OnSessionSwitch);
					s_sessionEvent += value;
				}
			}
			remove
			{
				lock (s_lock)
				{
					s_sessionEvent -= value;
					if (s_sessionEvent == null)
						Microsoft.Win32.SystemEvents.SessionSwitch -= new Microsoft.Win32.SessionSwitchEventHandler(OnSessionSwitch);
				}
			}
		}

		private static void OnSessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
		{
			SessionEventType type;
			switch (e.Reason)
			{
				// Both kinds of disconnect are reported as SwitchUser.
				case Microsoft.Win32.SessionSwitchReason.ConsoleDisconnect:
				case Microsoft.Win32.SessionSwitchReason.RemoteDisconnect:
					type = SessionEventType.SwitchUser;
					break;
				case Microsoft.Win32.SessionSwitchReason.SessionLock:
					type = SessionEventType.SessionLock;
					break;
				// Every other reason, including logon, unlock and connect, is reported as
				// SessionActive.
				default:
					type = SessionEventType.SessionActive;
					break;
			}
			// The handler is copied first, so a handler removed concurrently cannot cause a null
			// call.
			SessionEventHandler handler = s_sessionEvent;
			if (handler != null)
				handler(null, new SessionEventArgs(type));
		}
	
		/// <summary>The system asks whether it may suspend; a handler may deny it.</summary>
		public class QuerySuspendEventArgs : EventArgs
		{
			private bool m_denied;

			public bool Denied
			{
				get { return m_denied; }
				set { m_denied = value; }
			}
		}

		public delegate void QuerySuspendEventHandler(object sender, QuerySuspendEventArgs e);

		private static QuerySuspendEventHandler s_querySuspend;

		public static event QuerySuspendEventHandler QuerySuspend
		{
			add
			{
				lock (s_lock)
				{
					if (s_querySuspend == null)
						Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(OnPowerModeChanged);
					s_querySuspend += value;
				}
			}
			remove
			{
				lock (s_lock)
				{
					s_querySuspend -= value;
					if (s_querySuspend == null)
						Microsoft.Win32.SystemEvents.PowerModeChanged -= new Microsoft.Win32.PowerModeChangedEventHandler(OnPowerModeChanged);
				}
			}
		}

		private static void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
		{
			QuerySuspendEventHandler handler = s_querySuspend;
			// Resume and status-change modes are ignored; a new args object is given to the
			// handlers for each suspend.
			if (e.Mode == Microsoft.Win32.PowerModes.Suspend && handler != null)
				handler(null, new QuerySuspendEventArgs());
		}
	}
}
