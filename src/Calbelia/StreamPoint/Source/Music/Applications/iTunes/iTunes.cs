/*
 * Wraps the iTunes COM automation object behind the application base class, which builds and tears
 * down the proxy through the factories passed in Initialize. Playback commands are serialized on
 * the instance, clear three AutoResetEvents, make one COM call, then block for a confirmation from
 * the play callback or the polling timer. The timer ticks every 800 ms once playback starts. It
 * reads duration and position, raises Streaming when the remaining time changes, and raises
 * Finished when an end-of-track heuristic holds. Pause and stop are flags that the next tick turns
 * into a status. COMException is rethrown as ApplicationNotAvailableException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using AutoResetEvent = System.Threading.AutoResetEvent;

using Calbelia;
using Calbelia.Configuration;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.Timers;

namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	/// <summary>
	/// Represents the iTunes application
	/// </summary>
	public sealed partial class iTunes: AbstractApplication, IiTunes
	{
		#region Constructor/Destructor

		/// <summary>
		/// The timer is released only on explicit disposal, and base.Dispose runs from finally even
		/// if releasing the timer throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry(disposing);
			try
			{
				if (disposing)
				{
					ReleaseTimer();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion

		#region Proxy construction

		/// <summary>
		/// Event handlers are attached before the object is returned, so the base class receives a
		/// proxy that is already wired.
		/// </summary>
		private object CreateProxy()
		{
			try
			{
				iTunesLib.iTunesApp iTunesApp = new iTunesLib.iTunesAppClass();
				RegisterEvents(iTunesApp);
				return iTunesApp;
			}
			catch (COMException exception)
			{
				throw new ApplicationNotAvailableException("When creating iTunes RCW", exception);
			}
		}

		/// <summary>
		/// Handlers are detached before Quit, so no callback reaches this instance while iTunes
		/// shuts down.
		/// </summary>
		private void DestroyProxy()
		{
			try
			{
				UnregisterEvents();
				iTunesApp.Quit();
			}
			catch (COMException exception)
			{
				throw new ApplicationNotAvailableException("When creating iTunes RCW", exception);
			}
		}
		#endregion

		/// <summary>
		/// Exit is refused only while playing; Paused, Stopping, Stopped or any other status allows
		/// it.
		/// </summary>
		public override bool AllowExit()
		{
			Log.MethodEntry();
			return Status != Status.Playing;
		}

		#region Library changed (batched event management)
		public event EventHandler LibraryChanged;
		#endregion

		#region Music library

		/// <summary>
		/// The serializer is reset on every read, so each access starts the enumeration anew;
		/// Playlists and Radios read it without a reset.
		/// </summary>
		public IMusicTrackCollection Tracks
		{
			get
			{
				m_librarySerializer.Reset();
				return m_librarySerializer.Tracks;
			}
		}

		public IMusicPlaylistCollection Playlists
		{
			get
			{
				IMusicPlaylistCollection playlists = m_librarySerializer.Playlists;
				return playlists;
			}
		}

		public IRadioCollection Radios
		{
			get
			{
				return m_librarySerializer.Radios;
			}
		}
		public void CancelLibraryEnumeration()
		{
			m_librarySerializer.CancelRequested = true;
		}
		#endregion

		/// <summary>
		/// Returns the cached field rather than asking iTunes; it is updated by the play callback,
		/// timer ticks, RaiseFinished and the stop methods.
		/// </summary>
		public Status Status
		{
			get
			{
				return m_status;
			}
		}

		#region Controls access

		/// <summary>
		/// A live COM read that can be null when no track is loaded; Pause and Stop test for that
		/// before commanding the player.
		/// </summary>
		public iTunesLib.IITTrack CurrentTrack
		{
			get
			{
				try
				{
					return iTunesApp.CurrentTrack;
				}
				catch (COMException exception)
				{
					throw new ApplicationNotAvailableException("When accessing iTunes get_Status", exception);
				}
			}
		}

		/// <summary>
		/// Same unit as the track Duration, since FetchRemainingSeconds subtracts one from the
		/// other; Stop on a paused player sets it to 0 to rewind.
		/// </summary>
		public int PlayerPosition
		{
			get
			{
				try
				{
					return iTunesApp.PlayerPosition;
				}
				catch (COMException exception)
				{
					throw new ApplicationNotAvailableException("When accessing iTunes get_PlayerPosition", exception);
				}
			}
			set
			{
				try
				{
					iTunesApp.PlayerPosition = value;
				}
				catch (COMException exception)
				{
					throw new ApplicationNotAvailableException("When accessing iTunes set_PlayerPosition", exception);
				}
			}
		}
		#endregion

		#region IDevice

		/// <summary>
		/// Synchronized locks on the instance, so the playback commands never overlap. The timer is
		/// stopped and flags and events cleared first, so a stale tick or signal cannot be taken as
		/// confirmation. The wait ends when OnPlayerPlayEvent sets m_playingReceived, or throws
		/// after m_operationTimeout milliseconds.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void PlayFile(string filePath)
		{
			Log.MethodEntryId(filePath);
			m_timer.Stop();
			m_processingRadio = false;
			m_pauseRequested = false;
			m_stopRequested = false;
			ResetEvents();
			try
			{
				PlaySingleFile(filePath);
				bool succeeded = m_playingReceived.WaitOne(m_operationTimeout, false);
				if (!succeeded)
				{
					throw new TimeoutException("PlayFile");
				}
			}
			catch (COMException exception)
			{
				throw new ApplicationNotAvailableException("When accessing iTunes PlayFile", exception);
			}
			finally
			{
				Log.MethodExit();
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void OpenUrl(string url)
		{
			Log.MethodEntry();
			m_timer.Stop();
			// Radio mode makes ticks count down instead of polling position and disables
			// end-of-track detection.
			m_processingRadio = true;
			m_pauseRequested = false;
			m_stopRequested = false;
			ResetEvents();
			try
			{
				PlaySingleUrl(url);
				bool succeeded = m_playingReceived.WaitOne(m_operationTimeout, false);
				if (!succeeded)
				{
					throw new TimeoutException("OpenUrl");
				}
			}
			catch (COMException exception)
			{
				throw new ApplicationNotAvailableException("When accessing iTunes OpenUrl", exception);
			}
			finally
			{
				Log.MethodExit();
			}
		}

		/// <summary>
		/// Toggles playback. From Playing it waits for m_pausedReceived, which only the next timer
		/// tick sets after seeing m_pauseRequested, so confirmation depends on the timer running.
		/// From any other status it resumes with Play and waits for the play callback.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Pause()
		{
			ResetEvents();
			try
			{
				if (Status == Status.Playing)
				{
					m_pauseRequested = true;
					iTunesApp.Pause();
					bool succeeded = m_pausedReceived.WaitOne(m_operationTimeout, false);
					if (!succeeded)
					{
						throw new TimeoutException("Pause");
					}
				}
				else
				{
					m_pauseRequested = false;
					// With nothing loaded, resuming is skipped with only a warning and no
					// exception.
					if (CurrentTrack == null)
					{
						Log.Warning("Pause : CurrentTrack is null");
						return;
					}
					iTunesApp.Play();
					bool succeeded = m_playingReceived.WaitOne(m_operationTimeout, false);
					if (!succeeded)
					{
						throw new TimeoutException("OpenUrl");
					}
				}
			}
			catch (COMException exception)
			{
				throw new ApplicationNotAvailableException(
					"When accessing iTunes Status/Pause/Play", exception);
			}
		}

		/// <summary>
		/// Stopped returns at once. Paused only rewinds to position 0 while m_status stays Paused.
		/// Otherwise the stop flag is raised, iTunes is stopped, and the next tick confirms.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Stop()
		{
			Log.MethodEntry();
			try
			{
				if (Status == Status.Stopped)
				{
					return;
				}
				ResetEvents();
				if (Status == Status.Paused)
				{
					m_pauseRequested = false;
					PlayerPosition = 0;
					return;
				}
				m_pauseRequested = false;
				m_stopRequested = true;
				if (CurrentTrack == null)
				{
					Log.Warning("Stop : CurrentTrack is null");
					return;
				}
				iTunesApp.Stop();
				m_processingRadio = false;
				// Stopping is set by RaiseFinished, which also stops the timer; no tick would ever
				// set m_stoppedReceived, so the status is completed here instead of waiting.
				if (Status == Status.Stopping)
				{
					m_stopRequested = false;
					m_status = Status.Stopped;
					return;
				}
				bool succeeded = m_stoppedReceived.WaitOne(m_operationTimeout, false);
				if (!succeeded)
				{
					throw new Calbelia.TimeoutException("Stop");
				}
			}
			catch (COMException exception)
			{
				throw new ApplicationNotAvailableException("When accessing iTunes Stop", exception);
			}
			finally
			{
				Log.MethodExit();
			}
		}

		/// <summary>
		/// Same as Stop, except that it does not wait for the tick to confirm. The status becomes
		/// Stopped on a later tick, or at once after a finished track, when no tick comes.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void BeginStop()
		{
			Log.MethodEntry();
			try
			{
				if (Status == Status.Stopped)
				{
					return;
				}
				ResetEvents();
				if (Status == Status.Paused)
				{
					m_pauseRequested = false;
					PlayerPosition = 0;
					return;
				}
				m_pauseRequested = false;
				m_stopRequested = true;
				// Unlike Stop, iTunes is stopped without checking for a current track.
				iTunesApp.Stop();
				m_processingRadio = false;
				if (Status == Status.Stopping)
				{
					m_stopRequested = false;
					m_status = Status.Stopped;
				}
			}
			catch (COMException exception)
			{
				throw new ApplicationNotAvailableException("When accessing iTunes Stop", exception);
			}
			finally
			{
				Log.MethodExit();
			}
		}

		/// <summary>
		/// Live COM read and write; failures surface as ApplicationNotAvailableException.
		/// </summary>
		public bool Mute
		{
			get
			{
				try
				{
					return iTunesApp.Mute;
				}
				catch (COMException exception)
				{
					throw new ApplicationNotAvailableException("When accessing iTunes get_Mute", exception);
				}
			}
			set
			{
				try
				{
					iTunesApp.Mute = value;
				}
				catch (COMException exception)
				{
					throw new ApplicationNotAvailableException("When accessing iTunes set_Mute", exception);
				}
			}
		}

		public int SoundVolume
		{
			get
			{
				try
				{
					int volume = iTunesApp.SoundVolume;
					return volume;
				}
				catch (COMException exception)
				{
					throw new ApplicationNotAvailableException("When accessing iTunes get_SoundVolume", exception);
				}
			}
			set
			{
				try
				{
					iTunesApp.SoundVolume = value;
				}
				catch (COMException exception)
				{
					throw new ApplicationNotAvailableException("When accessing iTunes set_SoundVolume", exception);
				}
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Both are raised from inside OnTimerTick, so handlers run on whatever thread the timer
		/// ticks on.
		/// </summary>
		public event EventHandler Finished;
		public event StreamingEventHandler Streaming;

		#endregion

		#region Path

		/// <summary>
		/// Built by plain concatenation: the forced music folder path followed by the relative name
		/// iTunes\iTunes Music Library.xml.
		/// </summary>
		public static string DatabaseFilePath
		{
			get
			{
				return PathServices.ForceDirectory(FileUtils.GetMusicFolderPath()) +
					DatabaseFileName;
			}
		}

		public static string iTunesExecutablePath
		{
			get
			{
				return iTunesInstallationPath + iTunesExecutableName;
			}
		}

		public static string iTunesHelperExecutablePath
		{
			get
			{
				return iTunesInstallationPath + iTunesHelperExecutableName;
			}
		}

		/// <summary>
		/// The default value of this key holds the shell open command, whose first quoted part is
		/// the executable path.
		/// </summary>
		private const string iTunesRegistryKeyPath = @"HKEY_CLASSES_ROOT\applications\iTunes.exe\shell\open\command\";
		private const string iTunesExecutableName = "iTunes.exe";
		private const string iTunesHelperExecutableName = "iTunesHelper.exe";
		private const string DatabaseFileName = @"iTunes\iTunes Music Library.xml";

		/// <summary>
		/// Takes the text between the first two quotes. For "C:\iTunes\iTunes.exe" "%1": start is
		/// 1, the closing quote is at 21, so end is 20, and Substring(1, 20) gives
		/// C:\iTunes\iTunes.exe, whose directory is C:\iTunes. An empty value returns null.
		/// </summary>
		private static string iTunesInstallationPath
		{
			get
			{
				IConfiguration configuration = new Calbelia.Configuration.Registry.RegistryManager();
				string executablePath = configuration.GetString(iTunesRegistryKeyPath, String.Empty);
				if (executablePath.Length == 0)
				{
					return null;
				}
				int start = executablePath.IndexOf("\"") + 1;
				int end = executablePath.IndexOf("\"", start) - 1;
				string path = executablePath.Substring(start, end);
				return PathServices.ForceDirectory(System.IO.Path.GetDirectoryName(path));
			}
		}

		/// <summary>
		/// If the installation path is null, the concatenation yields just iTunes.exe, so
		/// File.Exists checks a relative path.
		/// </summary>
		public static bool Installed
		{
			get
			{
				return File.Exists(iTunesExecutablePath);
			}
		}
		#endregion

		#region Version

		public static Version Version
		{
			get
			{
				return iTunes.VersionOf(iTunes.iTunesExecutablePath);
			}
		}
		#endregion

		#region Event handling

		/// <summary>
		/// Polling stops at once, then ForceQuit runs through BeginInvoke, so the proxy is released
		/// off this callback and the handler returns immediately.
		/// </summary>
		private void OnAboutToPromptUserToQuitEvent()
		{
			Log.Info("iTunes requested to exit by user");
			m_timer.Stop();
			(new Delegates.Void(this.ForceQuit)).BeginInvoke(new AsyncCallback(Delegates.Done), null);
		}

		/// <summary>
		/// Unlike DestroyProxy, Quit is not called; only the handlers and the base proxy reference
		/// are released.
		/// </summary>
		private void ForceQuit()
		{
			UnregisterEvents();
			base.ReleaseProxy();
		}

		private void OnQuittingEvent()
		{
			throw new NotImplementedException("OnQuittingEvent");
		}

		/// <summary>
		/// The window is minimized before Launched listeners are notified.
		/// </summary>
		protected override void RaiseLaunched(object sender, EventArgs e)
		{
			Minimize();
			base.RaiseLaunched(sender, e);
		}

		/// <summary>
		/// Resetting the remaining time to 0 makes the first tick's value differ, so Streaming
		/// fires at once. For radio it then goes -1, -2, … and differs every tick. 800 is the same
		/// value as PollingDelay.
		/// </summary>
		private void OnPlayerPlayEvent(object iTrack)
		{
			Log.MethodEntry();
			m_status = Status.Playing;
			m_remainingSeconds = 0;
			m_timer.Start(800/*ms*/);
			m_playingReceived.Set();
			Log.MethodExit();
		}

		/// <summary>
		/// Pause and stop requests are handled before any polling, pause first, and each ends the
		/// tick without raising events.
		/// </summary>
		private void OnTimerTick(object sender, TimeEventArgs args)
		{
			// CompareExchange sets the guard to Yes only if it was No and returns the old value;
			// Yes means another tick is still running, so this one is dropped.
			if (Interlocked.CompareExchange(ref m_treatingTimerTick, Yes, No) == Yes)
			{
				return;
			}
			try
			{
				Log.MethodEntry();
				if (m_pauseRequested)
				{
					m_status = Status.Paused;
					m_timer.Stop();
					m_pausedReceived.Set();
					return;
				}
				if (m_stopRequested)
				{
					m_status = Status.Stopped;
					m_stopRequested = false;
					m_timer.Stop();
					m_stoppedReceived.Set();
					return;
				}
				FetchRemainingSeconds();
				// An unchanged value is ignored, for example 120 then 120, unless the end
				// condition holds; the repeat at the end must still get through so Finished can
				// fire.
				if (m_remainingSeconds == m_previousRemainingSeconds && !EndOfTrackReached())
				{
					Log.Verbose(String.Format("FORGET {0}/{1}", m_remainingSeconds, m_currentTrackDuration));
					return;
				}
				Log.Verbose(String.Format("RaiseStreaming {0}/{1}", m_remainingSeconds, m_currentTrackDuration));
				RaiseStreaming(this, new StreamingEventArgs(m_currentTrackArtist, m_currentTrackGenre, m_currentTrackDuration, m_remainingSeconds));
				if (EndOfTrackReached())
				{
					RaiseFinished();
				}
			}
			finally
			{
				m_treatingTimerTick = No;
				Log.MethodExit();
			}
		}
		#endregion

		#region MusicSource implementation

		private iTunesLib.iTunesApp iTunesApp
		{
			get
			{
				return Proxy as iTunesLib.iTunesApp;
			}
		}

		/// <summary>
		/// The timer is created but not started; it starts in the play callback. The three events
		/// start non-signaled and the status starts as Stopped.
		/// </summary>
		private void Initialize()
		{
			base.Initialize(new ApplicationManager.CreateProxyDelegate(CreateProxy), new ApplicationManager.DestroyProxyDelegate(DestroyProxy));
			base.ExitEnabler = this;
			m_librarySerializer = new iTunesLibrarySerializer(DatabaseFilePath, m_privatePlaylistName);
			CreateTimer();
			m_processingRadio = false;
			m_pauseRequested = false;
			m_stopRequested = false;
			m_playingReceived = new AutoResetEvent(false);
			m_pausedReceived = new AutoResetEvent(false);
			m_stoppedReceived = new AutoResetEvent(false);
			m_status = Status.Stopped;
		}

		private void CreateTimer()
		{
			m_timer = new Calbelia.Timers.Timer();
			m_timer.Tick += new TimeEventHandler(OnTimerTick);
		}

		private void ReleaseTimer()
		{
			if (m_timer == null)
			{
				return;
			}
			((IDisposable)m_timer).Dispose();
		}

		/// <summary>
		/// For radio only the countdown runs and the finally block is not reached. For files, any
		/// exception, including a null CurrentTrack, counts one error and sets position to the last
		/// duration, so remaining becomes 0. Example: a duration of 200 at position 199 gives 1.
		/// Three more ticks at 1 raise the repetition count to 3.
		/// </summary>
		private void FetchRemainingSeconds()
		{
			if (m_processingRadio)
			{
				m_currentTrackDuration = 0;
				--m_remainingSeconds;
				return;
			}
			int position = 0;
			try
			{
				m_currentTrackDuration = CurrentTrack.Duration;
				m_currentTrackArtist = CurrentTrack.Artist;
				m_currentTrackGenre = CurrentTrack.Genre;
				position = PlayerPosition;
				m_successiveErrorCount = 0;
				Log.Verbose(String.Format("Polled {0}/{1}", m_remainingSeconds, m_currentTrackDuration));
			}
			catch // Seems not to respond during seeking
			{
				Log.Verbose(String.Format("URGENCY (Com failed) {0}/{1}", m_remainingSeconds, m_currentTrackDuration));
				++m_successiveErrorCount;
				position = m_currentTrackDuration; // Simulate track finished
			}
			finally
			{
				m_previousRemainingSeconds = m_remainingSeconds;
				// Clamped at 0, so a position past the duration never yields a negative remaining
				// time for files.
				m_remainingSeconds = Math.Max(0, m_currentTrackDuration - position);
				m_remainingSecondsRepetitionCount =
					(m_previousRemainingSeconds == m_remainingSeconds)
					? ++m_remainingSecondsRepetitionCount
					: 0;
			}
		}

		/// <summary>
		/// Radio never ends. A file ends after two failed polls in a row, or when remaining is at
		/// most 1 for the fourth tick running (three repeats), about 2.4 s at 800 ms per tick.
		/// </summary>
		private bool EndOfTrackReached()
		{
			if (m_processingRadio)
			{
				return false;
			}
			return
			m_successiveErrorCount >= 2 ||
			(
				m_remainingSeconds <= 1
				&& m_remainingSecondsRepetitionCount >= 3
			);
		}

		/// <summary>
		/// Stopping plus the stopped timer let Stop and BeginStop finish at once, since no tick
		/// will come.
		/// </summary>
		private void RaiseFinished()
		{
			if (EndOfTrackReached() == false)
			{
				return;
			}
			m_status = Status.Stopping;
			m_timer.Stop();
			Log.Verbose(String.Format("RaiseFinished {0}", m_remainingSeconds));
			RaiseFinished(this, EventArgs.Empty);
		}

		#endregion

		#region iTunes methods

		/// <summary>
		/// Tracks are copied into a list first, so the live COM collection is not modified while it
		/// is being enumerated; every library track is deleted.
		/// </summary>
		private void CleanPlaylist()
		{
			iTunesLib.IITLibraryPlaylist libraryPlaylist = iTunesApp.LibraryPlaylist;
			iTunesLib.IITTrackCollection tracks = libraryPlaylist.Tracks;
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (iTunesLib.IITTrack track in tracks)
			{
				list.Add(track);
			}
			foreach (iTunesLib.IITTrack track in list)
			{
				track.Delete();
			}
		}

		/// <summary>
		/// Locations are compared case-insensitively through ToLower. Only the library tracks that
		/// are file tracks are compared.
		/// </summary>
		private bool ExistsInLibrary(string path)
		{
			iTunesLib.IITLibraryPlaylist libraryPlaylist = iTunesApp.LibraryPlaylist;
			iTunesLib.IITTrackCollection tracks = libraryPlaylist.Tracks;
			foreach (iTunesLib.IITTrack item in tracks)
			{
				iTunesLib.IITFileOrCDTrack track = item as iTunesLib.IITFileOrCDTrack;
				if (track != null && track.Location.ToLower() == path.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes every file track whose location matches, compared in lower case.
		/// </summary>
		private void DeleteInLibrary(string path)
		{
			iTunesLib.IITLibraryPlaylist libraryPlaylist = iTunesApp.LibraryPlaylist;
			iTunesLib.IITTrackCollection tracks = libraryPlaylist.Tracks;
			foreach (iTunesLib.IITTrack item in tracks)
			{
				iTunesLib.IITFileOrCDTrack track = item as iTunesLib.IITFileOrCDTrack;
				if (track != null && track.Location.ToLower() == path.ToLower())
				{
					track.Delete();
				}
			}
		}

		/// <summary>
		/// The private playlist is deleted and recreated so it holds only this file, then its first
		/// track is played; the play callback follows.
		/// </summary>
		private void PlaySingleFile(string path)
		{
			iTunesLib.IITPlaylist playlist = iTunesApp.LibrarySource.Playlists.get_ItemByName(m_privatePlaylistName);
			if (playlist != null)
			{
				playlist.Delete();
			}
			playlist = iTunesApp.CreatePlaylist(m_privatePlaylistName);
			iTunesLib.IITUserPlaylist userPlaylist = playlist as iTunesLib.IITUserPlaylist;
			userPlaylist.AddFile(path);
			playlist.PlayFirstTrack();
		}

		/// <summary>
		/// Throws only when the iTunesCrash registry value is true, with false as the default,
		/// after breaking into an attached debugger.
		/// </summary>
		private void SimulateCrash()
		{
			Debugger.Break();
			//To investigate the COM exception resulting from calling PlayerPosition during the last file streaming it is possible to simulate an error by calling SimulateCrash(). Further investigation is needed to obtain more specific data than the one passed by the native iTunes app.
			IConfiguration configuration = new Calbelia.Configuration.Registry.RegistryManager();
			bool simulateCrash = configuration.GetBoolean(@"HKEY_CURRENT_USER\Software\Calbelia\StreamPoint\CurrentVersion\iTunesCrash", false);
			if (simulateCrash == true)
			{
				throw new System.ApplicationException("iTunes crash simulation");
			}
		}

		/// <summary>
		/// Same sequence as PlaySingleFile, but the entry is added as a URL.
		/// </summary>
		private void PlaySingleUrl(string url)
		{
			iTunesLib.IITPlaylist playlist = iTunesApp.LibrarySource.Playlists.get_ItemByName(m_privatePlaylistName);
			if (playlist != null)
			{
				playlist.Delete();
			}
			playlist = iTunesApp.CreatePlaylist(m_privatePlaylistName);
			iTunesLib.IITUserPlaylist userPlaylist = playlist as iTunesLib.IITUserPlaylist;
			userPlaylist.AddURL(url);
			playlist.PlayFirstTrack();
		}

		/// <summary>
		/// Clearing all three events means a signal left by an earlier command cannot satisfy the
		/// next wait.
		/// </summary>
		private void ResetEvents()
		{
			m_playingReceived.Reset();
			m_pausedReceived.Reset();
			m_stoppedReceived.Reset();
		}
		#endregion

		#region Raising events

		private void RaiseStreaming(object sender, StreamingEventArgs e)
		{
			Log.MethodEntry();
			// Handlers are copied to a local, so an unsubscribe between the null test and the call
			// cannot leave a null delegate.
			StreamingEventHandler handlers = Streaming;
			if (handlers == null)
			{
				return;
			}
			handlers(sender, e);
			Log.MethodExit();
		}

		private void RaiseFinished(object sender, System.EventArgs e)
		{
			Log.MethodEntry();
			EventHandler handlers = Finished;
			if (handlers == null)
			{
				return;
			}
			handlers(sender, e);
			Log.MethodExit();
		}

		private void RaiseLibraryChanged(object sender, System.EventArgs e)
		{
			EventHandler handlers = LibraryChanged;
			if (handlers == null)
			{
				return;
			}
			handlers(sender, e);
		}
		#endregion

		#region Private members

		[NonSerialized]
		private static Log Log = new Log();

		private Status m_status;
		private iTunesLibrarySerializer m_librarySerializer;
		private string m_privatePlaylistName;
		/// <summary>
		/// Milliseconds, as passed to WaitOne for every command confirmation.
		/// </summary>
		private int m_operationTimeout;
		private const int OneMillisecond = 1;
		private const int OneSecond = 1 * 1000; // ms
		private ITimer m_timer;
		/// <summary>
		/// An int rather than a bool, because Interlocked.CompareExchange works on it with Yes and
		/// No.
		/// </summary>
		private int m_treatingTimerTick;
		private bool m_processingRadio;
		private bool m_pauseRequested;
		private bool m_stopRequested;
		private AutoResetEvent m_playingReceived;
		private AutoResetEvent m_pausedReceived;
		private AutoResetEvent m_stoppedReceived;
		/// <summary>
		/// For files, duration minus position clamped at 0; for radio, a negative count of ticks
		/// since playback started.
		/// </summary>
		private int m_remainingSeconds;
		private int m_currentTrackDuration;
		private string m_currentTrackArtist;
		private string m_currentTrackGenre;

		private int m_previousRemainingSeconds;
		/// <summary>
		/// Consecutive ticks with an unchanged remaining time; it resets to 0 on any change.
		/// </summary>
		private int m_remainingSecondsRepetitionCount;
		private const int PollingDelay = 800;
		private const int Yes = 1;
		private const int No = 0;
		/// <summary>
		/// Polls that threw in a row; a successful read resets it, and two trigger end of track.
		/// </summary>
		private int m_successiveErrorCount;

		/// <summary>
		/// Explicit interface members forward to the base class, so they can be reached only
		/// through the interface types.
		/// </summary>
		IMixer IiTunes.CurrentMixer
		{
			get
			{
				return base.CurrentMixer;
			}
		}

		void IApplication.WaitLoggedIn()
		{
			base.WaitLoggedIn();
		}

		void IApplication.Launch()
		{
			base.Launch();
		}

		bool IApplication.ExitConditionally()
		{
			return base.ExitConditionally();
		}

		void IApplication.StreamToDefault()
		{
			base.StreamToDefault();
		}

		bool IApplication.StreamTo(IMixer destination)
		{
			return base.StreamTo(destination);
		}

		string IApplication.CurrentAudioSink
		{
			get
			{
				return base.CurrentAudioSink;
			}
		}

		bool IApplication.Running
		{
			get
			{
				return base.Running;
			}
		}

		event EventHandler IApplication.Closed
		{
			add
			{
				base.Closed += value;
			}
			remove
			{
				base.Closed -= value;
			}
		}

		event EventHandler IApplication.Launched
		{
			add
			{
				base.Launched += value;
			}
			remove
			{
				base.Launched -= value;
			}
		}

		#endregion
	}
}
