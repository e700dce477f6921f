/*
 * Adapts a Windows Media Player COM instance into blocking Play, Pause and Stop calls plus
 * Finished, Streaming and Error events. Each command clears four AutoResetEvents, issues the COM
 * command through the WMP property, then waits up to m_operationTimeout milliseconds for the
 * matching event or the error event, which OnPlayStateChanged and OnMediaError set.
 * m_pauseRequested and m_stopRequested decide what a Stopped state means: a radio pause, a
 * requested stop, or the end of playback. A timer drives OnTimerTick, which reports remaining
 * seconds through Streaming. COM failures are rethrown as ApplicationNotAvailableException.
 */
namespace Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer.Server
{
	using System;
	using System.Runtime.CompilerServices;

	using WMPLib;
	using Calbelia.Runtime.Configuration;
	using Calbelia.Diagnostics.Log;
	using Calbelia.Diagnostics.DesignByContract;
	using Calbelia.Configuration.Registry;
	using Calbelia.Configuration;
	using IConfiguration = Calbelia.Configuration.IConfiguration;
	using System.Threading;
	using AutoResetEvent = System.Threading.AutoResetEvent;
	using Calbelia.StreamPoint.Source.Music.Applications.Core;
	using Calbelia.Timers;
	using Calbelia.StreamPoint.Runtime;
	using System.Diagnostics;
	using Calbelia.Win32;
	using Calbelia.StreamPoint.IO;
	using Calbelia.StreamPoint.Base;

	/// <summary>
	/// WMPPlayer is the adaptor class for Microsoft Windows Media Player (WMP).
	/// </summary>
	public partial class WMPPlayer : MarshalByRefObject, IWMPPlayer, IWMPPlayerEvents, IDisposable
	{
		//-------------------------------------------------------------
		#region Constants

		private const int			OneMillisecond			= 1;
		private const int			HalfASecond				= 500;
		private const int			OneSecond				= 1000;
		/// <summary>
		/// Milliseconds that Play, Pause and Stop pass to WaitHandle.WaitAny, unless
		/// OperationTimeout sets another value.
		/// </summary>
		private const int			DefaultOperationTimeout	= 5000;

		/// <summary>
		/// Preference value that Play forces to 0 for the length of the call and then writes back.
		/// </summary>
		private const string AutoAddMusicToLibraryKeyPath = @"HKEY_CURRENT_USER\Software\Microsoft\MediaPlayer\Preferences\AutoAddMusicToLibrary";

		#endregion

		//-------------------------------------------------------------
		#region Construction

		public WMPPlayer()
		{
			Initialize(new WindowsMediaPlayerClass());
		}

		/// <summary>
		/// On the finalizer path, Dispose(false) releases nothing, because only the disposing
		/// branch frees the timer and COM object.
		/// </summary>
		~WMPPlayer()
		{
			Dispose(false);
		}

		#endregion

		//-------------------------------------------------------------
		#region Properties

		public int	OperationTimeout	{ set { m_operationTimeout = value; } }

		public Status	Status
		{
			get
			{
				return m_status;
			}
		}

		public IWMPMedia	CurrentMedia
		{
			get
			{
				try
				{
					// Reads m_wmp directly rather than through WMP, so it does not clear the
					// once-only raise flags.
					return m_wmp.currentMedia;
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw new ApplicationNotAvailableException("When accessing Wmp currentMedia", e);
				}
			}
		}

		public int CurrentPosition
		{
			get
			{
				try
				{
					// Convert.ToInt32 rounds the double position to the nearest whole second, with
					// halves going to the even number: 12.5 gives 12 and 13.5 gives 14.
					return Convert.ToInt32(WMP.controls.currentPosition);
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw new ApplicationNotAvailableException("When accessing Wmp get_currentPosition", e);
				}
			}

			set
			{
				try
				{
					WMP.controls.currentPosition = value;
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw new ApplicationNotAvailableException("When accessing Wmp set_currentPosition", e);
				}
			}
		}

		#endregion

		//-------------------------------------------------------------
		#region IClassicPlayer methods

		/// <summary>
		/// 
		/// </summary>
		/// <param name="url"></param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Play(string url)
		{
			Log.MethodEntry(url);
			Require.IsNotEmpty(url, "url");

			m_pauseRequested = false;
			// Loading the URL stops the media that plays: that stop is this call's own, not a finish,
			// and Playing clears the flag when nothing was playing to stop.
			m_stopRequested = true;
			// Clears signals left by earlier commands so that only events from this Play can
			// satisfy the wait below.
			ResetEvents();

			IMixer mixer = null;
			try
			{
				// The finally block restores the saved value even when loading or waiting fails.
				SetAutoAddMusicToLibraryOff();

				// Whatever Select returns is selected again in the finally block. Clearing m_mixer
				// makes a mixer given to StreamTo apply to this one Play only.
				if ( m_mixer != null )
					mixer = m_mixer.Select();
				m_mixer = null;

				// Going through WMP clears the raise flags, so Error and Finished can each fire
				// once more for the new media.
				WMP.URL = url;
				m_wmp.controls.play();

				// A pop-up window from the player is treated as the application being unavailable.
				Require.AreEqual(NativeWindowHandle.NullWindow, m_windowMonitor.GetFirstPopUp(), "When accessing Wmp RCW", typeof(ApplicationNotAvailableException));

				// An error signal ends the wait without an exception; the failure reaches
				// listeners through the Error event raised by OnMediaError. Only a timeout throws.
				int eventIndex = WaitHandle.WaitAny
				(
					new WaitHandle[]
					{
						m_playingReceived,
						m_errorReceived
					},
					m_operationTimeout,
					false
				);

				if ( NoEventReceived(eventIndex) )
				{
					throw new Calbelia.TimeoutException("Play");
				}
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				throw new ApplicationNotAvailableException("When accessing Wmp Play", e);
			}
			finally
			{
				if ( mixer != null )
					mixer.Select();

				RestoreAddMusicToLibrary();
			}
		}

		/// <summary>
		/// To faciliate the tests of auto restart.
		/// </summary>
		private void SimulateCrash()
		{
			// Breaks into a debugger, then throws only if the boolean registry flag, read with a
			// default of false, is set.
			Debugger.Break();

			IConfiguration registry = new RegistryManager();
			bool	crash			= registry.GetBoolean(@"HKEY_CURRENT_USER\Software\Calbelia\StreamPoint\CurrentVersion\WMPCrash", false);
			if ( crash )
			{
				throw new ApplicationException("Wmp crash simulation");
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Pause()
		{
			Log.MethodEntry();
			// Events are reset before the status check so both branches start from clear signals.
			ResetEvents();

			try
			{
				int eventIndex = NoEvent;

				// Pause toggles: while playing it pauses, and in any other status it resumes with
				// play.
				if ( Status == Status.Playing )
				{
					m_pauseRequested = true;
					// A source that is not a file URI is stopped rather than paused. Because
					// m_pauseRequested is set, OnPlayStateChanged reports the resulting Stopped
					// state as Paused and signals m_pausedReceived.
					if ( IsRadio(CurrentMedia) )
					{
						Log.Info("Pause : MP.controls.stop()");
						WMP.controls.stop();

						eventIndex = WaitHandle.WaitAny
						(
							new WaitHandle[]
							{
								m_pausedReceived,
								m_errorReceived
							},
							m_operationTimeout,
							false
						);

						if ( NoEventReceived(eventIndex) )
						{
							throw new Calbelia.TimeoutException("Pause");
						}

						return;
					}

					Log.Info("Pause : MP.controls.pause()");
					WMP.controls.pause();
					
					eventIndex = WaitHandle.WaitAny
					(
						new WaitHandle[]
						{
							m_pausedReceived,
							m_errorReceived
						},
						m_operationTimeout,
						false
					);

					if ( NoEventReceived(eventIndex) )
					{
						throw new Calbelia.TimeoutException("Pause");
					}

					return;
				}

				m_pauseRequested = false;
				if ( IsRadio(CurrentMedia) )
				{
					// The radio source was stopped, not paused, so its URL is loaded again before
					// play.
					WMP.URL = CurrentMedia.sourceURL;
				}
				Log.Info("Pause : MP.controls.play()");
				WMP.controls.play();

				eventIndex = WaitHandle.WaitAny
				(
					new WaitHandle[]
					{
						m_playingReceived,
						m_errorReceived
					},
					m_operationTimeout,
					false
				);

				if ( NoEventReceived(eventIndex) )
				{
					throw new Calbelia.TimeoutException("Pause");
				}
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				throw new ApplicationNotAvailableException("When accessing Wmp Pause", e);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Stop()
		{
			Log.MethodEntry();

			m_pauseRequested = false;
			m_stopRequested = true;
			ResetEvents();

			try
			{
				// An engine that is already stopped sends no further state change to wait for.
				if ( WMP.playState == WMPPlayState.wmppsStopped )
				{
					m_stopRequested = false;
					m_status = Status.Stopped;
					return;
				}

				// m_stoppedReceived is set only when OnPlayStateChanged sees Stopped while
				// m_stopRequested is still set, which the lines above arranged.
				WMP.controls.stop();

				int eventIndex = WaitHandle.WaitAny
				(
					new WaitHandle[]
					{
						m_stoppedReceived,
						m_errorReceived
					},
					m_operationTimeout,
					false
				);

				if ( NoEventReceived(eventIndex) )
				{
					throw new Calbelia.TimeoutException("Stop");
				}
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				throw new ApplicationNotAvailableException("When accessing Wmp Stop", e);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void BeginStop()
		{
			Log.MethodEntry();

			m_pauseRequested = false;
			m_stopRequested = true;
			ResetEvents();

			try
			{
				// Issues the stop without waiting; the later Stopped callback sets the status
				// through the m_stopRequested branch. If the player is already stopped, the flag
				// stays set until the next Playing state clears it.
				WMP.controls.stop();
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				throw new ApplicationNotAvailableException("When accessing Wmp Stop", e);
			}
		}

		public bool Mute
		{
			get
			{
				try
				{
					// Without a player, Mute reads as true and Level as 0, and both setters do
					// nothing.
					if ( m_wmp == null )
						return true;

					return m_wmp.settings.mute;
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw new ApplicationNotAvailableException("When accessing Wmp get_Mute", e);
				}
			}

			set
			{
				try
				{
					if ( m_wmp == null )
						return;

					m_wmp.settings.mute = value;
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw new ApplicationNotAvailableException("When accessing Wmp set_Mute", e);
				}
			}
		}

		public int Level
		{
			get
			{
				try
				{
					if ( m_wmp == null )
						return 0;

					return m_wmp.settings.volume;
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw new ApplicationNotAvailableException("When accessing Wmp set_Level", e);
				}
			}

			set
			{
				try
				{
					if ( m_wmp == null )
						return;

					m_wmp.settings.volume = value;
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw new ApplicationNotAvailableException("When accessing Wmp set_Level", e);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool StreamTo(IMixer mixer)
		{
			// Kept only until the next Play, which selects it and then clears it. This method
			// always reports true.
			m_mixer = mixer;
			return true;
		}

		public event EventHandler Finished
		{
			// Synchronized on an instance accessor locks on this, the same lock the Raise methods
			// and the player commands use.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_finished += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_finished -= value;
			}
		}

		/// <summary>
		/// This event is raised repeatedly, at approximately 1 second intervals while the media is playing.
		/// </summary>
		public event StreamingEventHandler Streaming
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_streaming += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_streaming -= value;
			}
		}

		public event ErrorEventHandler Error
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_error += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_error -= value;
			}
		}

		#endregion

		//-------------------------------------------------------------
		#region Utility functions

		private WindowsMediaPlayer WMP
		{
			get
			{
				// Every access re-arms the once-only raise flags, so each new command can produce
				// one more Error and one more Finished. It then requires m_wmp to exist.
				m_errorRaised = m_playingRaised = m_pausedRaised = m_stoppedRaised = m_finishedRaised = false;
				Require.IsNotNull(m_wmp, "m_wmp", "When accessing Wmp RCW", typeof(ApplicationNotAvailableException));
				return m_wmp;
			}
		}

		private void ReleaseCOM()
		{
			SafeReleaseCOM();
		}

		private void CreateTimer()
		{
			m_timer = new Calbelia.Timers.Timer();
			// Ticks drive OnTimerTick. OnPlayStateChanged starts the timer on Playing and stops it
			// on every other state it handles.
			m_timer.Tick += new TimeEventHandler(OnTimerTick);
		}

		private void ReleaseTimer()
		{
			if ( m_timer == null )
				return;

			m_timer.Dispose();
		}

		private void OnMediaError(object pMediaObject)
		{
			Log.MethodEntry();

			// Stops progress reports, wakes any command waiting on m_errorReceived, then raises
			// Error at most once per command.
			m_timer.Stop();
			m_errorReceived.Set();

			RaiseError(this, new ErrorEventArgs(Resources.MediaError));
		}

		private void OnPlayStateChanged(int newState)
		{
			WMPPlayState state = (WMPPlayState)newState;
			Log.MethodEntry(state, Status);

			switch ( state )
			{
				case WMPPlayState.wmppsPlaying:
					m_status = Status.Playing;
					// Reaching Playing ends any pending stop, including the one Play sets when
					// nothing was playing.
					m_stopRequested = false;
					m_timer.Start(OneSecond);
					m_playingReceived.Set();
					break;

				case WMPPlayState.wmppsPaused:
					m_status = Status.Paused;
					m_timer.Stop();
					m_pausedReceived.Set();
					break;

				// A Stopped state means a radio pause if m_pauseRequested is set, or a requested
				// stop if m_stopRequested is set. Otherwise it is the end of playback, reported as
				// Finished without changing m_status.
				case WMPPlayState.wmppsStopped:
					m_timer.Stop();

					if ( m_pauseRequested )
					{
						m_status = Status.Paused;
						m_pauseRequested = false;
						m_pausedReceived.Set();
						return;
					}

					if ( m_stopRequested )
					{
						m_status = Status.Stopped;
						m_stopRequested = false;
						m_stoppedReceived.Set();
						return;
					}

					Log.Verbose("RaiseFinished {0}", m_remainingSeconds);
					RaiseFinished(this, EventArgs.Empty);
					break;

				case WMPPlayState.wmppsMediaEnded:
					// Only the status changes here; Finished is raised from the Stopped branch,
					// not from this one.
					m_status = Status.Finished;
					m_timer.Stop();
					Log.Verbose("wmppsMediaEnded {0}", m_remainingSeconds);
					break;

				case WMPPlayState.wmppsUndefined:
					// Sets the Error status without raising the Error event. States not listed in
					// the switch leave the status unchanged.
					m_status = Status.Error;
					m_timer.Stop();
					Log.Verbose("RaiseError {0}", m_remainingSeconds);
					break;
			}

			Log.MethodExit();
		}

		private void OnTimerTick(object sender, TimeEventArgs args)
		{
			Log.MethodEntry();

			FetchRemainingSeconds();

			// Ticks are skipped when the remaining time equals the duration (a 180.0 second track
			// at position 0 gives 180). They are also skipped when the value has not changed since
			// the last tick, or while stopped or paused.
			if ( m_remainingSeconds == m_currentTrackDuration )
				return;
			
			if ( m_remainingSeconds == m_previousRemainingSeconds )
				return;

			if ( Status == Status.Stopped )
				return;

			if ( Status == Status.Paused )
				return;

			IWMPMedia wmpMedia = CurrentMedia;

			Log.Verbose("RaiseStreaming {0}/{1}", m_remainingSeconds, m_currentTrackDuration);
			RaiseStreaming
			(
				this,
				new StreamingEventArgs
				(
					wmpMedia.getItemInfo("Artist"),
					wmpMedia.getItemInfo("Genre"),
					Convert.ToInt32(m_currentTrackDuration),
					m_remainingSeconds
				)
			);

			Log.MethodExit();
		}

		private void FetchRemainingSeconds()
		{
			m_currentTrackDuration = CurrentMedia.duration;
			double currentPosition = CurrentPosition;

			// The previous value is saved first so OnTimerTick can spot a repeat. For example,
			// duration 200.4 and position 10.2 give Convert.ToInt32(190.2), which is 190.
			m_previousRemainingSeconds = m_remainingSeconds;

			m_remainingSeconds = Convert.ToInt32(m_currentTrackDuration - currentPosition);
		}

		private bool IsTrack(IWMPMedia wmpMedia)
		{
			// Only file URIs count as tracks; anything else, such as an http stream, is treated as
			// radio. A sourceURL that is not an absolute URI makes the Uri constructor throw.
			Uri	uri = new Uri(wmpMedia.sourceURL);
			
			return uri.IsFile;
		}

		private bool IsRadio(IWMPMedia wmpMedia)
		{
			return ! IsTrack(wmpMedia);
		}

		private bool NoEventReceived(int eventIndex)
		{
			return eventIndex == NoEvent;
		}

		private void ResetEvents()
		{
			// Without this, a leftover signal, such as m_stoppedReceived set after a BeginStop
			// nobody waited on, would satisfy the next command's wait at once.
			m_playingReceived.Reset();
			m_pausedReceived.Reset();
			m_stoppedReceived.Reset();
			m_errorReceived.Reset();
		}

		#region Protected methods (event raiser)

		protected void RaiseFinished(object sender, EventArgs e)
		{
			// The flag is tested and set under the lock, and the handler runs outside it. With no
			// listener the flag stays clear, so a listener added later can still be told.
			lock ( this )
			{
				if ( m_finishedRaised )
					return;

				// No registered listener
				if ( m_finished == null )
					return;

				m_finishedRaised = true;
			}

			m_finished(sender, e);
		}

		/// <summary>
		/// Streaming has no once-only guard; every tick that passes the checks in OnTimerTick
		/// raises it.
		/// </summary>
		protected void RaiseStreaming(object sender, StreamingEventArgs e)
		{
			if ( m_streaming != null )
				m_streaming(sender, e);
		}

		protected void RaiseError(object sender, ErrorEventArgs e)
		{
			lock ( this )
			{
				if ( m_errorRaised )
					return;

				// No registered listener
				if ( m_error == null )
					return;

				m_errorRaised = true;
			}

			m_error(sender, e);
		}

		#endregion

		#region Registry manipulation

		private void SetAutoAddMusicToLibraryOff()
		{
			IConfiguration registry		= new RegistryManager();

			// Saves the current value, or 0 when none is stored, before forcing 0.
			// RestoreAddMusicToLibrary writes the saved value back, so a value that was missing
			// comes back as 0.
			m_autoAddMusicToLibrary		= registry.GetInteger(AutoAddMusicToLibraryKeyPath, 0);
			
			registry.SetInteger(AutoAddMusicToLibraryKeyPath, 0);
		}

		private void RestoreAddMusicToLibrary()
		{
			IConfiguration registry		= new RegistryManager();

			registry.SetInteger(AutoAddMusicToLibraryKeyPath, m_autoAddMusicToLibrary);
		}

		private void DisplayAttributes(IWMPPlaylist wmpPlaylist)
		{
			Log.Verbose("Wmp playlist {0}", wmpPlaylist.name);

			// An attribute that fails to read is logged as ??? and the loop moves on to the next
			// index.
			for ( int i = 0; i < wmpPlaylist.attributeCount; i++ )
			{
				try
				{
					string name		= wmpPlaylist.get_attributeName(i);
					string value	= wmpPlaylist.getItemInfo(name);
					Log.Verbose("  wmpPlaylist attribute {0} = {1}", name, value);
				}
				catch
				{
					Log.Verbose("  wmpPlaylist attribute {0} = {1}", "???", "???");
				}
			}
		}

		private void DisplayAttributes(IWMPMedia wmpMedia)
		{
			Log.Verbose("Wmp track {0}", wmpMedia.name);

			// As with playlists, a failing media attribute is logged as ??? without stopping the
			// loop.
			for ( int i = 0; i < wmpMedia.attributeCount; i++ )
			{
				try
				{
					string name		= wmpMedia.getAttributeName(i);
					string value	= wmpMedia.getItemInfo(name);
					Log.Verbose("  wmpMedia attribute {0} = {1}", name, value);
				}
				catch
				{
					Log.Verbose("  wmpMedia attribute {0} = {1}", "???", "???");
				}
			}
		}


		#endregion
		#endregion

		#region Data members

		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log	Log = new Calbelia.Diagnostics.Log.Log();

		private WindowsMediaPlayer				m_wmp;
		private Status							m_status;
		/// <summary>
		/// Play uses it to detect a pop-up window from the player.
		/// </summary>
		private IWindowMonitor					m_windowMonitor				= WindowMonitor.Create();
		private int								m_operationTimeout			= DefaultOperationTimeout;
		private ITimer							m_timer;
		private bool							m_pauseRequested;
		private bool							m_stopRequested;
		/// <summary>
		/// Seconds left in the current media, rounded; m_previousRemainingSeconds holds the value
		/// from the tick before.
		/// </summary>
		private int								m_remainingSeconds;
		private double							m_currentTrackDuration;
		private int								m_previousRemainingSeconds;
		private AutoResetEvent					m_playingReceived			= new AutoResetEvent(false);
		private AutoResetEvent					m_pausedReceived			= new AutoResetEvent(false);
		private AutoResetEvent					m_stoppedReceived			= new AutoResetEvent(false);
		private AutoResetEvent					m_errorReceived				= new AutoResetEvent(false);
		private bool							m_errorRaised;
		private bool							m_playingRaised;
		private bool							m_pausedRaised;
		private bool							m_stoppedRaised;
		private bool							m_finishedRaised;
		private IMixer							m_mixer;
		private int								m_autoAddMusicToLibrary;
		/// <summary>
		/// 0 until the first Dispose call, then 1, switched atomically by AlreadyDisposed.
		/// </summary>
		private int								m_disposed;

		/// <summary>
		/// Equals WaitHandle.WaitTimeout, the index WaitAny returns when no handle was signalled in
		/// time.
		/// </summary>
		private const int	NoEvent	= 258;

		#endregion

		#region Notifications events

		private EventHandler					m_finished;
		private StreamingEventHandler			m_streaming;
		private ErrorEventHandler				m_error;

		#endregion

        #region IDisposable Members

        #region Destructor and Dispose

        public void Dispose()
        {
            if ( AlreadyDisposed )
                return;

            // Called because an Dispose() was called explicitly.
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion

        #region Dispose pattern

        private bool AlreadyDisposed
        {
            // Reading this has a side effect: it sets m_disposed to 1 and reports true only if it
            // was 1 already. The first Dispose therefore proceeds, and every later call returns at
            // once.
            get { return Interlocked.CompareExchange(ref m_disposed, 1, 0) == 1; }
        }

        /// <summary>
        /// This method actually performs the Dispose.
        /// </summary>
        /// <param name="disposing">
        /// True for explicit call, false for GC cleanup.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            Log.MethodEntry(disposing);
            // Only an explicit Dispose frees the timer and COM object; from the finalizer these
            // objects are left alone.
            if ( disposing )
            {
                // Free resources you know about using their
                // Dispose method if it implements IDisposable.
                ReleaseTimer();
                ReleaseCOM();
            }
        }

        #endregion

        #endregion
	}
}
