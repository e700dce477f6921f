/*
 * Publishes one remoting object that owns a WMPPlayer and forwards each player member to it. It
 * relays the player's Error, Finished and Streaming events to subscribers through BeginRaiseEvent.
 * Start creates and stores the published singleton, and Initialize must then create the player and
 * hook its events before any forwarding member is used. Dispose unhooks and disposes the player,
 * and Exit calls Application.Exit, ending the message loop MainApp runs.
 */
namespace Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer.Server
{
	using System;
	using Calbelia.Runtime.Remoting;
	using Calbelia.StreamPoint.IO;
	using WMPLib;
	using Calbelia.StreamPoint.Source.Music.Applications.Core;
	using Calbelia.Diagnostics.Log;
	using System.Windows.Forms;

	/// <summary>
	/// Streampoint adaptor for Microsoft Windows Media Player
	/// </summary>
	public class WMPPlayerEngine : PublishedObject, IWMPPlayerEngine
	{
		//-------------------------------------------------------
		#region Start

		public static void Start()
		{
			// Turns off error feedback on the Log type before publishing.
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;

			// Creates the object for the WMPPlayerEngine service type. Instance returns it
			// afterwards and stays null until this succeeds.
			m_engine = (WMPPlayerEngine)PublishedObject.Create(ServiceTypes.WMPPlayerEngine, typeof(WMPPlayerEngine));
		}

		public static WMPPlayerEngine Instance
		{
			get
			{
				return m_engine;
			}
		}
		#endregion

		//--------------------------------------------------
		#region Construction

		protected WMPPlayerEngine()
			: this(null)
		{
		}

		public WMPPlayerEngine(Calbelia.Runtime.Remoting.Configuration.IServiceType serviceType)
			: base(serviceType)
		{
		}

		#endregion Construction

		//---------------------------------------------------
		#region Protected methods

		/// <summary>
		/// Dispose all events.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				// Events are unhooked before the player is disposed, so later player events no
				// longer reach this object's handlers.
				UnregisterEvents();
				m_player.Dispose();
			}

			base.Dispose (disposing);
		}

		#endregion

		//-------------------------------------------------------
		#region IWMPPlayerEngine methods

		public void Initialize()
		{
			// Creates the COM-backed player on the calling thread, which MainApp runs as its
			// single-threaded main thread.
			m_player = new WMPPlayer();

			RegisterEvents();
		}

		public void Exit()
		{
			// Closes the Application.Run loop in MainApp, after which MainApp disposes this
			// engine.
			System.Windows.Forms.Application.Exit();
		}

		#endregion

		//-------------------------------------------------------
		#region IWMPPlayer methods

		public int OperationTimeout { set { m_player.OperationTimeout = value; } }

		public Status Status
		{
			get
			{
				return m_player.Status;
			}
		}

		public int CurrentPosition
		{
			get
			{
				return m_player.CurrentPosition;
			}

			set
			{
				m_player.CurrentPosition = value;
			}
		}

		public void Play(string url)
		{
			m_player.Play(url);
		}

		public void Pause()
		{
			m_player.Pause();
		}

		public void Stop()
		{
			m_player.Stop();
		}

		public void BeginStop()
		{
			m_player.BeginStop();
		}

		public int Level
		{
			get
			{
				return m_player.Level;
			}

			set
			{
				m_player.Level = value;
			}
		}

		public bool Mute
		{
			get
			{
				return m_player.Mute;
			}

			set
			{
				m_player.Mute = value;
			}
		}

		public bool StreamTo(IMixer mixer)
		{
			// The mixer applies only to the player's next Play.
			return m_player.StreamTo(mixer);
		}
		#endregion

		//-------------------------------------------------------
		#region Event hanlders

		private void OnPlayerBlocked(object sender, EventArgs args)
		{
			// Each handler passes its event to BeginRaiseEvent under the matching
			// WMPPlayerServerEvents id, keeping the sender and arguments.
			BeginRaiseEvent((int)WMPPlayerServerEvents.PlayerBlocked, sender, args);
		}

		private void OnError(object sender, ErrorEventArgs args)
		{
			BeginRaiseEvent((int)WMPPlayerServerEvents.Error, sender, args);
		}

		private void OnFinished(object sender, EventArgs e)
		{
			BeginRaiseEvent((int)WMPPlayerServerEvents.Finished, sender, e);
		}

		private void OnStreaming(object sender, StreamingEventArgs e)
		{
			BeginRaiseEvent((int)WMPPlayerServerEvents.Streaming, sender, e);
		}
		#endregion

		//-------------------------------------------------------
		#region Initialize and cleanup tools

		private void RegisterEvents()
		{
			m_player.Error += new ErrorEventHandler(OnError);
			m_player.Finished += new System.EventHandler(OnFinished);
			m_player.Streaming += new StreamingEventHandler(OnStreaming);
		}

		private void UnregisterEvents()
		{
			// Removing with new delegate instances works because delegates compare equal when
			// their target and method match.
			m_player.Error -= new ErrorEventHandler(OnError);
			m_player.Finished -= new System.EventHandler(OnFinished);
			m_player.Streaming -= new StreamingEventHandler(OnStreaming);
		}
		#endregion

		#region Data members

		/// <summary>
		/// Set by Start and shared within the process through Instance.
		/// </summary>
		private static WMPPlayerEngine	m_engine;
		private WMPPlayer				m_player;

		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log	Log = new Calbelia.Diagnostics.Log.Log();
		#endregion
	}
}
