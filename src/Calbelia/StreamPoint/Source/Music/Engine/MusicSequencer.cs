using System;
using System.Runtime.CompilerServices;

using Calbelia;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Owns the persisted queue (the single "DJList" playlist) and a navigator over it, and
	/// forwards play/pause/stop to the player coordinator while mirroring the on/off state into the
	/// streaming state and relaying coordinator events.
	/// </summary>
	public class MusicSequencer :
		Disposable,
		IMusicSequencer
	{
		[NonSerialized] static private Log Log = new Log();

		private IMusicRepository m_repository;
		private IMusicPlayerCoordinator m_playerCoordinator;
		private IFilePersistence m_filePersistence;

		private IMusicPlaylist m_djList;
		private IDJListNavigator m_djListNavigator;

		private IStreamingState m_streamingState;
		private int m_lastPosition;
		private IMusicTrack m_lastTrack;
		private IMusicTrack m_currentTrack;
		private IRadio m_lastlyPlayedRadio;
		private IRadio m_currentRadio;

		public MusicSequencer(
			IMusicRepository repository, IMusicPlayerCoordinator playerCoordinator, IFilePersistence filePersistence,
			IStreamingState streamingState)
		{
			Require.IsNotNull(repository);
			Require.IsNotNull(playerCoordinator);
			Require.IsNotNull(filePersistence);
			Require.IsNotNull(streamingState);

			m_repository = repository;
			m_playerCoordinator = playerCoordinator;
			m_filePersistence = filePersistence;
			m_streamingState = streamingState;

			// -1 means no position has been recorded yet; Clear restores the same value.
			m_lastPosition = -1;

			// Events are hooked before the list is loaded, so Dispose must unhook them even if a
			// later constructor step throws after this point.
			RegisterToEvents();

			// Create the DJ list if it does not exist yet
			m_djList = EnsureDJListExists();

			// Create the DJ list navigator
			m_djListNavigator = new DJListNavigator(m_djList);
		}

		#region Disposable overrides

		// Dispose method
		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));

			// The null check keeps Dispose from touching the coordinator when it was never set;
			// only a disposing call unhooks, since handlers are managed objects.
			if (disposing && m_playerCoordinator != null)
			{
				UnregisterToEvents();
			}
		}

		#endregion

		#region Public methods, properties and events

		// SyncRoot property
		public object SyncRoot
		{
			// The sequencer itself is the lock object; OnFinished locks on it, so callers that
			// lock SyncRoot serialise with track-finished handling.
			get { return this; }
		}

		#region IMusicList implementation

		// Clear method
		public void Clear()
		{
			// Reset navigator and clear the DJ list
			m_djListNavigator.Reset();
			// The navigator is reset first so it never points past the end of the emptied list.
			m_djList.Clear();

			// Persist the DJ list
			UpdateDJList();

			m_lastTrack = null;
			m_lastPosition = -1;
		}

		// Append method
		public void Append(IMusicTrackCollection tracks)
		{
			Require.IsNotNull(tracks);

			// Notify the sequencer that there are new tracks added to queue
			m_djList.Tracks.AddRange(tracks);

			// Persist the DJ list
			UpdateDJList();
		}

		// Shuffle method
		public void Shuffle(bool maximizeArtistVariety)
		{
			// Get random generator
			Calbelia.IRandomGenerator randomGenerator = new Calbelia.RandomGenerator();
			randomGenerator.SeedWithClock();

			// The tracks are copied out before the list is cleared, otherwise the shuffle would
			// see an empty list.
			IMusicTrack[] trackArray = m_djList.Tracks.ToArray();

			// Clear the DJ list
			m_djList.Clear();

			// Shuffle the track array
			if (maximizeArtistVariety)
			{
				MaximizeArtistVarietyShuffle(ref trackArray, randomGenerator);
			}
			else
			{
				SimpleShuffle(ref trackArray, randomGenerator);
			}

			// Repopulate the DJ list
			m_djList.Tracks.AddRange(trackArray);

			// Reset the DJ list navigator
			m_djListNavigator.Reset();

			// Persist the DJ list
			UpdateDJList();
		}

		// Home method
		public void Home()
		{
			// Move to the first track
			m_djListNavigator.Reset();

			// Store the last position
			m_lastPosition = CurrentPosition;
		}

		// Next method
		public bool Next()
		{
			// Move to the next track
			bool next = m_djListNavigator.MoveNext();
			if (next)
			{
				// Store the last position
				m_lastPosition = CurrentPosition;
			}

			return next;
		}

		// Previous method
		public bool Previous()
		{
			// Move to the previous track
			bool previous = m_djListNavigator.MovePrevious();
			if (previous)
			{
				// Store the last position
				m_lastPosition = CurrentPosition;
			}

			return previous;
		}

		// MoveTo method
		public void MoveTo(IMusicTrack track)
		{
			Require.IsNotNull(track);

			// Move to the specified track
			m_djListNavigator.Reset();
			// Linear scan from the start; if the track is not in the list the loop runs to the end
			// and the navigator is left past the last track.
			while (m_djListNavigator.MoveNext() && !m_djListNavigator.Current.Equals(track))
			{
			}
		}

		// MoveTo method
		public void MoveTo(int position)
		{
			// Move to the specified position
			m_djListNavigator.Reset();
			// Same scan by position; an out-of-range position leaves the navigator past the end
			// rather than failing.
			while (m_djListNavigator.MoveNext() && m_djListNavigator.CurrentPosition != position)
			{
			}
		}

		// Tracks property
		public IItemCollection Tracks
		{
			get { return m_djList.Tracks; }
		}

		// CurrentPosition property
		public int CurrentPosition
		{
			get { return m_djListNavigator.CurrentPosition; }
		}

		// LastPosition property
		public int LastPosition
		{
			get { return m_lastPosition; }
		}

		// LastTrack property
		public IMusicTrack LastTrack
		{
			get { return m_lastTrack; }
		}

		// CurrentTrack property
		public IMusicTrack CurrentTrack
		{
			get { return m_currentTrack; }
		}

		// NextTrack property
		public IMusicTrack NextTrack
		{
			// The navigator's current item is the one Play will start next, which is why it is
			// exposed as NextTrack and not CurrentTrack.
			get { return m_djListNavigator.Current; }
		}

		// LastlyPlayedRadio property
		public IRadio LastlyPlayedRadio
		{
			get { return m_lastlyPlayedRadio; }
		}

		// CurrentRadio property
		public IRadio CurrentRadio
		{
			get { return m_currentRadio; }
		}

		// Status property
		public Status Status
		{
			get
			{
				// With no active player the status is reported as Stopped rather than asking a
				// null player.
				if (m_playerCoordinator.CurrentPlayer == null)
				{
					return Status.Stopped;
				}
				return m_playerCoordinator.CurrentPlayer.Status;
			}
		}

		// ResetStreamingState method
		public void ResetStreamingState()
		{
			// Notify the user interface that the music is stopped
			m_streamingState.Streaming = false;
		}

		// Play method
		public void Play()
		{
			IMusicTrack track = m_djListNavigator.Current;
			if (track == null)
			{
				return;
			}

			m_currentRadio = null;
			// LastTrack and LastPosition are recorded before the file check, so they still point
			// at a missing track after the exception.
			m_lastTrack = track;
			m_lastPosition = CurrentPosition;
			m_currentTrack = track;

			// Check if track really exists except OnDemand tracks.
			if ((track.Type != "OnDemand") && !m_filePersistence.FileExists(track.Url))
			{
				m_currentTrack = null;
				throw new TrackMissingException(track.Name);
			}

			// Notify the user interface that the music is playing and play it
			m_streamingState.Streaming = true;
			m_playerCoordinator.Play(track);
		}


		// Play method
		public void Play(IRadio radio)
		{
			Require.IsNotNull(radio);

			// LastlyPlayedRadio keeps the station after Stop clears CurrentRadio.
			m_lastlyPlayedRadio = m_currentRadio = radio;
			m_lastPosition = CurrentPosition;

			// Notify the user interface that the music is playing and play it
			m_streamingState.Streaming = true;
			m_playerCoordinator.Play(radio);
		}

		// Pause method
		public void Pause()
		{
			if ((CurrentTrack == null) && (CurrentRadio == null))
			{
				return;
			}

			if (m_playerCoordinator.CurrentPlayer == null)
			{
				return;
			}

			// Check if track really exists except OnDemand tracks.
			IMusicTrack track = CurrentTrack;
			if (track != null && (track.Type != "OnDemand") && !m_filePersistence.FileExists(track.Url))
			{
				m_currentTrack = null;
				throw new TrackMissingException(track.Name);
			}


			// Pause the music
			m_playerCoordinator.Pause();

			// Notify the user interface of the new streaming state
			m_streamingState.Streaming = Status == Status.Paused;
		}

		// Stop method
		public void Stop()
		{
			Log.LogMethodEntry();

			// Reset current track/radio
			m_currentRadio = null;
			m_currentTrack = null;

			// Notify the user interface that the music is stopped
			m_streamingState.Streaming = false;

			// Do nothing if the player is already stopped
			if (m_playerCoordinator.CurrentPlayer == null ||
				(Status != Status.Playing && Status != Status.Paused))
			{
				return;
			}

			// Stop the music
			m_playerCoordinator.Stop();

			Log.LogMethodExit();
		}

		// BeginStop method
		public void BeginStop()
		{
			Log.LogMethodEntry();

			// Reset current track/radio
			m_currentRadio = null;
			m_currentTrack = null;

			// Notify the user interface that the music is stopped
			m_streamingState.Streaming = false;

			// Do nothing if the player is already stopped
			if (m_playerCoordinator.CurrentPlayer == null ||
				(Status != Status.Playing && Status != Status.Paused))
			{
				return;
			}

			// Stop the music
			m_playerCoordinator.BeginStop();

			Log.LogMethodExit();
		}

		// SeekForward method
		public bool SeekForward()
		{
			// Do nothing if the player is not playing
			if (m_playerCoordinator.CurrentPlayer == null ||
				Status == Status.Stopped)
			{
				return false;
			}

			// Seek forward
			m_playerCoordinator.SeekForward();
			return true;
		}

		// SeekBackward method
		public bool SeekBackward()
		{
			// Do nothing if the player is not playing
			if (m_playerCoordinator.CurrentPlayer == null ||
				Status == Status.Stopped)
			{
				return false;;
			}

			// Seek backward
			m_playerCoordinator.SeekBackward();
			return true;
		}

		// CurrentPlayerPosition property
		public int CurrentPlayerPosition
		{
			get
			{
				// Return zero if the player is not playing
				if (m_playerCoordinator.CurrentPlayer == null ||
					Status == Status.Stopped)
				{
					return 0;
				}

				return m_playerCoordinator.CurrentPlayer.CurrentPosition;
			}
			set
			{
				// Do nothing if the player is not playing
				if (m_playerCoordinator.CurrentPlayer == null ||
					Status == Status.Stopped)
				{
					return;
				}

				m_playerCoordinator.CurrentPlayer.CurrentPosition = value;
			}
		}


		// CurrentPlayerName property
		public string CurrentPlayerName
		{
			get
			{
				if (m_playerCoordinator.CurrentPlayer != null)
				{
					// Falls back to the last player so a name stays available after the player has
					// closed; "UnknownPlayer" only when neither exists.
					return m_playerCoordinator.CurrentPlayer.Parent.Name;
				}
				else if (m_playerCoordinator.LastPlayer != null)
				{
					return m_playerCoordinator.LastPlayer.Parent.Name;
				}
				return "UnknownPlayer";
			}
		}

		// RelaunchCurrentPlayer method
		public void RelaunchCurrentPlayer()
		{
			if (m_playerCoordinator.LastPlayer == null)
			{
				return;
			}

			IMusicPlayer player = m_playerCoordinator.LastPlayer;

			// Exit the player (if it is runnig)
			player.Exit();

			// ...and relaunch it
			player.Launch();
		}

		// ApplicationNameFor method
		public string ApplicationNameFor(IMusicTrack track)
		{
			IMusicPlayer player = m_playerCoordinator.PlayerFor(track);
			if (player == null)
			{
				return null;
			}

			return player.Parent.Name;
		}

		// ApplicationWillChangeFor method
		public bool ApplicationWillChangeFor(IMusicTrack track)
		{
			IMusicPlayer player = m_playerCoordinator.PlayerFor(track);

			// ...does the player change (it is running or not)
			if (player != null && player.IsRunning)
			{
				return false;
			}

			// For tracks the comparison is with the last player, so a not-running player counts as
			// a change only if another one played before.
			return !object.ReferenceEquals(player, m_playerCoordinator.LastPlayer);
		}

		// ApplicationNameFor method
		public string ApplicationNameFor(IRadio radio)
		{
			IMusicPlayer player = m_playerCoordinator.PlayerFor(radio);
			if (player == null)
			{
				return null;
			}

			return player.Parent.Name;
		}

		// ApplicationWillChangeFor method
		public bool ApplicationWillChangeFor(IRadio radio)
		{
			IMusicPlayer player = m_playerCoordinator.PlayerFor(radio);

			// ...does the player change (it is running or not)
			if (player != null && player.IsRunning)
			{
				return false;
			}

			// For radio the comparison is with the current player, unlike the track overload.
			return !object.ReferenceEquals(player, m_playerCoordinator.CurrentPlayer);
		}

		// TrackStreaming event
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event StreamingEventHandler TrackStreaming;

		// TrackFinished event
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler TrackFinished;

		// TrackPlayingError event
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event TrackEventHandler TrackPlayingError;

		// RadioStreaming event
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event StreamingEventHandler RadioStreaming;

		// RadioPlayingError event
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event RadioEventHandler RadioPlayingError;

		// AudioSinkChanged event
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler AudioSinkChanged;

		// Closed event
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler Closed;

		#endregion

		#endregion

		#region Private methods

		// UpdateDJList method
		private void UpdateDJList()
		{
			// Persist the DJ list
			try
			{
				// Save and EndWrite run in finally so the write lock is released even if Update or
				// InvalidateCache throws.
				m_repository.BeginWrite();
				m_repository.Update(m_djList);

				// Force cache invalidation
				m_repository.InvalidateCache(m_djList);
			}
			finally
			{
				m_repository.Save();
				m_repository.EndWrite();
			}
		}

		#region Shuffling mechanisms

		// SimpleShuffle method
		protected void SimpleShuffle(ref IMusicTrack[] trackArray, Calbelia.IRandomGenerator randomGenerator)
		{
			Calbelia.Collections.ArrayServices.Shuffle(trackArray, randomGenerator);
		}

		// MaximizeArtistVarietyShuffle method
		protected void MaximizeArtistVarietyShuffle(ref IMusicTrack[] trackArray, Calbelia.IRandomGenerator randomGenerator)
		{
			// Deals tracks in rounds: each round shuffles the remaining artists and takes one
			// random track from each, so e.g. artists A(3), B(1) give A,B then A then A.
			IMusicTrackCollection shuffled = new MusicTrackCollection();
			Calbelia.Collections.MultipleHashtable musicByArtist = new Calbelia.Collections.MultipleHashtable();

			// Build the music-by-artist hashtable
			foreach (IMusicTrack track in trackArray)
			{
				musicByArtist.Add(track.Artist, track);
			}

			string previousArtist = null;
			while (musicByArtist.Count > 0)
			{
				// Get artist names
				string[] artists = new string[musicByArtist.Keys.Count];
				musicByArtist.Keys.CopyTo(artists, 0);

				// Shuffle the artist names
				Calbelia.Collections.ArrayServices.Shuffle(artists, randomGenerator);

				// Prevent same artist all the time at the end of the list
				if (artists.Length > 1 && previousArtist == artists[0])
				{
					Calbelia.Collections.ArrayServices.Swap(artists, 0, artists.Length - 1);
				}

				// Pick a song for each different artist and put it on the array
				foreach (string artist in artists)
				{
					// Get tracks by that artist
					object[] artistTracks = musicByArtist[artist];

					// Pick a random index in the array
					int index = randomGenerator.Next(0, artistTracks.Length-1);

					shuffled.Add(musicByArtist[artist][index] as IMusicTrack);

					// Remove the music track from the hashtable
					musicByArtist.RemoveAt(artist, index);

					// Store new previous artist
					previousArtist = artist;
				}
			}

			// Set the track array
			trackArray = shuffled.ToArray();
		}

		#endregion

		/// <summary>
		/// Method used to ensure DJList exists.
		/// </summary>
		/// <remarks>
		/// This method checks if DJList exists in the database.
		/// If it does not exists, it creates it.
		/// </remarks>
		/// <returns>Returns DJList.</returns>
		private IMusicPlaylist EnsureDJListExists()
		{
			IMusicPlaylist djList = GetDJList();
			if (djList != null)
			{
				return djList;
			}

			// Create the DJ list
			djList = MusicPlaylist.Create(m_repository, -1, "DJList", "StreamPoint", string.Empty);

			try
			{
				m_repository.BeginWrite();
				m_repository.Add(djList);

				// Force cache invalidation
				m_repository.InvalidateCache(djList);
			}
			finally
			{
				m_repository.Save();
				m_repository.EndWrite();
			}

			// Re-read from the repository so the returned list is the stored instance rather than
			// the one just created.
			return GetDJList();
		}

		private IMusicPlaylist GetDJList()
		{
			IMusicPlaylistCollection lists = m_repository.SelectMusicPlaylists(
							string.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), String.Empty); 

			if (lists.Count == 0)
			{
				return null;
			}
            
			// If several lists match, only the first is used.
			return lists[0];
		}

		#region Event helpers

		// RegisterToEvents method
		private void RegisterToEvents()
		{
			m_playerCoordinator.Streaming += new StreamingEventHandler(OnStreaming);
			m_playerCoordinator.Finished += new EventHandler(OnFinished);
			m_playerCoordinator.MediaError += new ErrorEventHandler(OnMediaError);
			m_playerCoordinator.AudioSinkChanged += new EventHandler(OnAudioSinkChanged);
			m_playerCoordinator.Closed += new EventHandler(OnPlayerClosed);
		}

		// UnregisterToEvents method
		private void UnregisterToEvents()
		{
			m_playerCoordinator.Streaming -= new StreamingEventHandler(OnStreaming);
			m_playerCoordinator.Finished -= new EventHandler(OnFinished);
			m_playerCoordinator.MediaError -= new ErrorEventHandler(OnMediaError);
			m_playerCoordinator.AudioSinkChanged -= new EventHandler(OnAudioSinkChanged);
			m_playerCoordinator.Closed -= new EventHandler(OnPlayerClosed);
		}

		// OnStreaming method
		private void OnStreaming(object sender, StreamingEventArgs e)
		{
			if (CurrentTrack != null)
			{
				RaiseTrackStreaming(sender, e);
			}
			else if (CurrentRadio != null)
			{
				RaiseRadioStreaming(sender, e);
			}
			else
			{
				Log.Warning("Received OnStreaming event without current track/radio");
			}
		}

		// OnFinished method
		private void OnFinished(object sender, EventArgs e)
		{
			// Update state
			lock(SyncRoot)
			{
				// Under the lock the finished track is cleared and the navigator advanced, so
				// NextTrack already names the following track when TrackFinished is raised.
				m_streamingState.Streaming = false;
				m_currentTrack = null;

				// Move to the next track
				m_djListNavigator.MoveNext();
			}

			// Raise event
			RaiseTrackFinished(sender, e);
		}

		private void OnAudioSinkChanged(object sender, EventArgs e)
		{
			// Raise event
			RaiseAudioSinkChanged(sender, e);
		}

		// OnMediaError method
		private void OnMediaError(object sender, ErrorEventArgs e)
		{
			m_streamingState.Streaming = false;

			// A media error is reported as a track error when a track is current, else as a radio
			// error; with neither only the streaming flag is cleared.
			if (CurrentTrack != null)
			{
				RaiseTrackPlayingError(sender, new TrackEventArgs(CurrentTrack));
			}
			else if (CurrentRadio != null)
			{
				RaiseRadioPlayingError(sender, new RadioEventArgs(CurrentRadio));
			}
		}

		// OnPlayerClosed method
		private void OnPlayerClosed(object sender, EventArgs e)
		{
			// State is cleared before Closed is raised so handlers see a stopped sequencer.
			m_currentTrack = null;
			m_currentRadio = null;
			m_streamingState.Streaming = false;

			if (Closed != null)
			{
				Closed(sender, e);
			}
		}

		// RaiseTrackStreaming method
		private void RaiseTrackStreaming(object sender, StreamingEventArgs e)
		{
			if (TrackStreaming == null)
			{
				return;
			}
			TrackStreaming(sender, e);
		}

		// RaiseTrackFinished method
		private void RaiseTrackFinished(object sender, EventArgs e)
		{
			if (TrackFinished == null)
			{
				return;
			}
			TrackFinished(sender, e);
		}

		// RaiseTrackPlayingError method
		private void RaiseTrackPlayingError(object sender, TrackEventArgs e)
		{
			Log.MethodEntry(e.Track.Name);
			m_streamingState.Streaming = false;

			if (TrackPlayingError == null)
			{
				return;
			}
			TrackPlayingError(sender, e);
		}

		// RaiseRadioStreaming method
		private void RaiseRadioStreaming(object sender, StreamingEventArgs e)
		{
			Log.MethodEntry();

			if (RadioStreaming == null)
			{
				return;
			}

			RadioStreaming(sender, e);
		}

		// RaiseRadioPlayingError method
		private void RaiseRadioPlayingError(object sender, RadioEventArgs e)
		{
			Log.MethodEntry(e.Radio.Name);
			m_streamingState.Streaming = false;

			if (RadioPlayingError == null)
			{
				return;
			}
			RadioPlayingError(sender, e);
		}

		// RaiseAudioSinkChanged method
		private void RaiseAudioSinkChanged(object sender, EventArgs e)
		{
			if (AudioSinkChanged == null)
			{
				return;
			}

			AudioSinkChanged(sender, e);
		}

		#endregion

		#endregion
	}
}
