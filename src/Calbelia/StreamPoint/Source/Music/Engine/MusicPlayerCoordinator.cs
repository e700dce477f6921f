using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class MusicPlayerCoordinator : Disposable, IMusicPlayerCoordinator, IDisposable
	{
		#region Member fields
		[NonSerialized] private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		private IMusicFileCollection m_supportedFiles;
		private IMusicApplicationCollection m_musicApplications;
   
		private IMusicPlayer m_currentPlayer;
		private IMusicPlayer m_lastPlayer;
		private ISoundController m_soundController;

        private bool notAcquiringAudioDevice;
		#endregion Member fields

		#region Constructors
		public MusicPlayerCoordinator(IMusicFileCollection supportedFiles, IMusicApplicationCollection musicApplications, ISoundController soundController)
		{
			Require.IsNotNull(supportedFiles);
			Require.IsNotNull(musicApplications);
            Require.IsNotNull(soundController);

            m_supportedFiles = supportedFiles;
            m_musicApplications = musicApplications;
            m_currentPlayer = null;
            m_soundController = soundController;
            m_soundController.AudioOutputsRefreshed += new AudioOutputsRefreshedDelegate(OnAudioOutputsRefreshed);

            HomogeneizePlayerPriorities();

            notAcquiringAudioDevice = true;
		}
		#endregion

		#region Destructors
		protected override void Dispose(bool disposing)
		{
			Log.Info(String.Format("{0}.Dispose({1})", GetType().FullName, disposing));
            if (disposing)
			{
                // Handlers are detached only on an explicit dispose.
                UnregisterEvents();
			}
			// This runs on both the dispose and the finalize paths. The stop is asynchronous, so
			// Dispose does not wait for the player.
			if (CurrentPlayer != null)
			{
				BeginStop();
			}
		}
		#endregion

		#region Member methods

        #region IMusicPlayerCoordinator Members
        /// <summary>
        /// Defaults are applied to every application first, then renumbered, so only their relative
        /// order survives.
        /// </summary>
        public void RestoreDefaultPreferredPlayers()
        {
            // Set default priorities
            foreach (IMusicApplication application in m_musicApplications)
            {
                if (application.Player != null)
                {
                    application.Player.Priority = application.Player.DefaultPriority;
                }
            }

            // Normalize the priority list.
            HomogeneizePlayerPriorities();
        }
        
        /// <summary>
        /// Method that gets the IMusicPlayer that will play the given track.
        /// </summary>
        /// <param name="track">The musictrack to play</param>
		public IMusicPlayer PlayerFor(IMusicTrack track)
		{
			IMusicApplicationCollection availableApplications = m_musicApplications.AvailableApplications;
            // OnDemand tracks go by their source name alone, parsed case-sensitively. An unknown
            // source throws rather than falling back.
            if (track.Type == "OnDemand")
            {
                return availableApplications.Players[ApplicationForSource(track.Source)];
            }
            // The file table is keyed by upper-case type. The second check guards against a lookup
            // that returns an entry of another type.
            IMusicFile file = m_supportedFiles[track.Type.ToUpper()];
			if (file == null || file.Type.ToUpper() != track.Type.ToUpper())
			{
                // Unknown file types fall back to the source name. A trailing ';' is trimmed and
                // the name is matched case-insensitively, with Memory used when no id matches.
                return availableApplications.Players[ApplicationIdFor(track.Source)];
			}
            
            // Then find the preferred player for the given filetype.
			IMusicApplicationIdCollection preferredPlayerIds = file.PreferedPlayers;
            // The first player in priority order that the file type lists as preferred wins.
            // Unavailable applications are not considered here.
            foreach (IMusicPlayer player in availableApplications.Players.SortedByPriority)
            {
                if (preferredPlayerIds.Contains(player.Id) == true)
                {
                    return player;
                }
            }
            // If no available player is preferred, iTunes is used. It is taken from all
            // applications, not only the available ones.
            return m_musicApplications[MusicApplicationIds.iTunes].Player;
		}

        /// <summary>
        /// Method that gets the IMusicPlayer that will play the given radio.
        /// </summary>
        /// <param name="radio">The radio to play</param>
		public IMusicPlayer PlayerFor(IRadio radio)
		{
			MusicApplicationIds sourceId = ApplicationForSource(radio.Source);
            return m_musicApplications.AvailableApplications.Players[sourceId];
		}

        public IMusicPlayer CurrentPlayer
		{
			get { return m_currentPlayer; }
        }

		public IMusicPlayer LastPlayer
		{
			get { return m_lastPlayer; }
		}

        /// <summary>
        /// Method that plays the given track.
        /// </summary>
        /// <param name="track">The musictrack to play</param>
		public void Play(IMusicTrack track)
		{
			Require.IsNotNull(track);

            try
            {
                // Close events are suppressed from here until the finally block, so switching
                // players cannot null out m_currentPlayer before Play is called on it.
                notAcquiringAudioDevice = false;
                SelectPlayerFor(track);
                m_currentPlayer.Play(track);
            }
            finally
            {
                // Restored in finally so that later Closed events are handled again even if
                // selection or Play throws.
                notAcquiringAudioDevice = true;
            }
		}

        /// <summary>
        /// Method that plays the given radio.
        /// </summary>
        /// <param name="radio">The radio to play</param>
        public void Play(IRadio radio)
		{
			Require.IsNotNull(radio);

            try
            {
                notAcquiringAudioDevice = false;
                SelectPlayerFor(radio);
                m_currentPlayer.Play(radio);
            }
            finally
            {
                notAcquiringAudioDevice = true;
            }
		}

        /// <summary>
        /// Method that pauses the current playlist/radio.
        /// </summary>
        public void Pause()
        {
            // Pause, stop, seek and position all require a current player and throw
            // BadUsageException when there is none.
            Require.IsNotNull(m_currentPlayer, "CurrentPlayer", String.Format("Not current player"), typeof(BadUsageException));
            m_currentPlayer.Pause();
        }

        /// <summary>
        /// Method that stops playing the current playlist/radio.
        /// </summary>
        public void Stop()
		{
			Require.IsNotNull(m_currentPlayer, "CurrentPlayer", String.Format("Not current player"), typeof(BadUsageException));
            StopCurrentPlayer();
		}

        public void BeginStop()
		{
			Require.IsNotNull(m_currentPlayer, "CurrentPlayer", String.Format("Not current player"), typeof(BadUsageException));
            BeginStopCurrentPlayer();
		}

        public void SeekForward()
        {
			Require.IsNotNull(m_currentPlayer, "CurrentPlayer", String.Format("Not current player"), typeof(BadUsageException));
			m_currentPlayer.SeekForward();
        }

        public void SeekBackward()
        {
			Require.IsNotNull(m_currentPlayer, "CurrentPlayer", String.Format("Not current player"), typeof(BadUsageException));
			m_currentPlayer.SeekBackward();
        }

		public int CurrentPosition
		{
			get
			{
				Require.IsNotNull(m_currentPlayer, "CurrentPlayer", String.Format("Not current player"), typeof(BadUsageException));
				return m_currentPlayer.CurrentPosition;
			}
			set
			{
				Require.IsNotNull(m_currentPlayer, "CurrentPlayer", String.Format("Not current player"), typeof(BadUsageException));
				m_currentPlayer.CurrentPosition = value;
			}
        }

        /// <summary>
        /// Shuts down all players that support this.
        /// </summary>
        public void ShutdownPlayers()
        {
            // This covers every application's player, not only the available ones. Each player
            // decides for itself whether to exit.
            foreach (IMusicPlayer player in m_musicApplications.Players)
            {
                player.ExitConditionally();
            }
        }
      #endregion

        #region IMusicPlayer events
        /// <summary>
        /// We're streaming..
        /// </summary>
        public event StreamingEventHandler Streaming;

        /// <summary>
        /// We're finished with the playback
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// The audio framework has experienced a problem.
        /// </summary>
        public event ErrorEventHandler MediaError;

        /// <summary>
        /// The Audio Sink has changed.
        /// </summary>
        public event EventHandler AudioSinkChanged;

        /// <summary>
        /// Indicates that the track has been completed.
		/// </summary>
        public event EventHandler Closed;
        #endregion
        
		/// <summary>
		/// Every application has a default priority for their players.
		/// The priorities of the available players are recalculated to be consecutive.
		/// </summary>
		private void HomogeneizePlayerPriorities()
		{
			// Available players get consecutive priorities from 1 in their current order. For
			// example, priorities 5, 2, 9 become 2, 1, 3. Unavailable applications and those
			// without a player keep their old value.
			int priority = 1;
            foreach (IMusicApplication application in m_musicApplications.SortedByPlayerPriority)
            {
                if (application.Available && application.Player != null)
                {
                    application.Player.Priority = priority;
                    priority++;
                }
            }
		}

		/// <summary>
		/// This function Selects a new player considering track.
        /// It will also take into account the source of the track.
		/// </summary>
		/// <param name="track">The music track that is being played.</param>
		private void SelectPlayerFor(IMusicTrack track)
		{
			IMusicPlayer selectedPlayer = PlayerFor(track);
			// PlayerFor may return null, and that case is reported as NoPlayerException naming the
			// track type.
			Require.IsNotNull(selectedPlayer, "track", String.Format("Track with type {0}", track.Type), typeof(NoPlayerException));
			RegisterPlayer(selectedPlayer);
        }

        private MusicApplicationIds ApplicationIdFor(string source)
        {
            MusicApplicationIds idForSource;
            try
            {
                // Unknown or malformed names give ArgumentException and map to Memory. A null
                // source is not caught here.
                idForSource = (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), source.TrimEnd(';'), true);
            }
            catch (ArgumentException)
            {
                idForSource = MusicApplicationIds.Memory;
            }
            return idForSource;
        }

        /// <summary>
        /// This function Selects a new player considering radio.
        /// It will also take into account the source of the radio.
        /// </summary>
        /// <param name="radio">The radio that is being played.</param>
        private void SelectPlayerFor(IRadio radio)
        {
        	IMusicPlayer selectedPlayer = PlayerFor(radio);
        	// A null player is reported as NoPlayerException naming the radio URL.
        	Require.IsNotNull(selectedPlayer, "radio", String.Format("Radio url {0}", radio.Url), typeof(NoPlayerException));
        	RegisterPlayer(selectedPlayer);
        }

		/// <summary>
		/// This function will return the application id for the license url.
		/// </summary>
		/// <param name="licenceUrl">The url of the licence servers</param>
		/// <returns>The id of the application that has the given url as a licence server</returns>
		private MusicApplicationIds ApplicationForLicence(string licenceUrl)
		{
			// Matched as a case-insensitive substring. Any URL matching neither host maps to
			// Memory.
			if (licenceUrl.ToUpper().IndexOf("license.musicmatch.com".ToUpper()) != -1)
			{
				return MusicApplicationIds.MusicMatch;
			}
            if (licenceUrl.ToUpper().IndexOf("relicensing.od2.com".ToUpper()) != -1)
            {
		                return MusicApplicationIds.iTunes;
            }
			return MusicApplicationIds.Memory;
		}
		
		private MusicApplicationIds ApplicationForSource(string source)
		{
			// This parse is case-sensitive and throws on an unknown name.
			return (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), source);
		}

		/// <summary>
		/// This function registers the selected player as the current player.
		/// </summary>
		private void RegisterPlayer(IMusicPlayer selectedPlayer)
		{
			// A full switch happens only for a different player or when none is current.
			// Re-selecting the same player only re-points its stream at the current sink, which
			// may have changed since the last call.
			if (selectedPlayer != m_currentPlayer || m_currentPlayer == null)
			{
				// Save the volume, since it will be overwritten when a new external controller is used.
				double volume = m_soundController.GlobalVolumeLevel;

                // Unsubscribe from all previous events
                UnregisterEvents();

            	// LastPlayer is kept after Stop clears CurrentPlayer. It is cleared only when the
            	// player reports Closed.
            	m_currentPlayer = m_lastPlayer = selectedPlayer;
            	m_currentPlayer.Streaming += new StreamingEventHandler(OnStreaming);
			    m_currentPlayer.Finished += new EventHandler(OnFinished);
            	m_currentPlayer.MediaError += new ErrorEventHandler(OnMediaError);
            	m_currentPlayer.Closed += new EventHandler(OnClosed);

                // The stream must be routed to the current sink before the controller takes the
                // player as its source.
                m_currentPlayer.StreamTo(m_soundController.CurrentAudioSink.Mixer);
    			m_soundController.SetSource(m_currentPlayer);
                // Restore the volume of the externalcontroler.
			    m_soundController.GlobalVolumeLevel = volume;
            }
            else
            {
                m_currentPlayer.StreamTo(m_soundController.CurrentAudioSink.Mixer);
			 }
		}

        private void UnregisterEvents()
        {
            // With no current player there is nothing to detach, and the sound controller's source
            // is left untouched.
            if (m_currentPlayer == null)
            {
                return;
            }
            // Removal works with fresh delegate instances because delegates compare equal by
            // target and method. Each handler is added once per registration, so one removal
            // detaches it fully.
            m_currentPlayer.Streaming -= new StreamingEventHandler(OnStreaming);
            m_currentPlayer.Finished -= new EventHandler(OnFinished);
            m_currentPlayer.MediaError -= new ErrorEventHandler(OnMediaError);
            m_currentPlayer.Closed -= new EventHandler(OnClosed);
            // The controller's source is reset together with the event handlers. RegisterPlayer
            // then sets the new source.
            m_soundController.ResetSource();
        }

		/// <summary>
		/// Stops the current player.
		/// </summary>
		private void StopCurrentPlayer()
		{
            Log.LogMethodEntry();
            try
            {
                // If playing...
                if (m_currentPlayer.Status == Status.Started)
                {
                    m_currentPlayer.Stop();
                }
            }
            finally
            {
                UnregisterEvents();
                m_currentPlayer = null;
                Log.LogMethodExit();
            }
		}
		
		/// <summary>
		/// Stops the current player.
		/// </summary>
		private void BeginStopCurrentPlayer()
		{
            Log.LogMethodEntry();
            try
            {
                // If playing...
                if (m_currentPlayer.Status == Status.Started)
                {
                    m_currentPlayer.BeginStop();
                }
            }
            finally
            {
                UnregisterEvents();
                m_currentPlayer = null;
                Log.LogMethodExit();
            }
		}

		/// <summary>
		/// Called whenever a playback is being streamed
		/// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
		private void OnStreaming(object sender, StreamingEventArgs e)
		{
			RaiseStreaming(sender, e);
		}
		
		/// <summary>
		/// Called whenever a playback is finished
		/// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
		private void OnFinished(object sender, EventArgs e)
		{
			RaiseFinished(sender, e);
		}
		
		/// <summary>
		/// Called whenever there has been an error while playing a file
		/// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
		private void OnMediaError(object sender, ErrorEventArgs e)
		{
			RaiseMediaError(sender, e);
		}
		
		/// <summary>
		/// Called whenever a player has been closed, or halted.
		/// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
		private void OnClosed(object sender, EventArgs e)
		{
            // While Play is selecting or starting a player, the flag is false, so a Closed event
            // raised during that window is ignored. This keeps a Closed event from the player
            // being replaced from clearing the player that is just being registered. Outside Play
            // the flag is always true.
            if (!notAcquiringAudioDevice)
            {
                return;
            }
			
            // Clean the current player (since it just halted)...
			UnregisterEvents();
            m_currentPlayer = null;
            m_lastPlayer = null;
			
            // Pass on the call...
			RaiseClosed(sender, e);
        }

        private void OnAudioOutputsRefreshed()
        {
            // With no source there is no sink to compare.
            if (m_soundController.CurrentSource == null)
                return;

            // Make sure that the sink hasn't been changed silently.
            if (m_soundController.CurrentSource.CurrentAudioSink != null && m_soundController.CurrentSource.CurrentAudioSink.Equals(m_soundController.CurrentAudioSink))
                return;

            RaiseAudioSinkChanged(this, new EventArgs());
        }
        #endregion

		#region Event Raisers
		/// <summary>
        /// This method informs all subscribersout that we're streaming.
		/// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
        private void RaiseStreaming(object sender, StreamingEventArgs e)
		{
			// The check avoids a NullReferenceException when there are no subscribers.
			if (Streaming == null) return;
			Streaming(sender, e);
		}
		
		/// <summary>
		/// This method informs all subscribers that we're finished with the playback
		/// </summary>
		/// <param name="sender">The object that sent the event</param>
		/// <param name="e">Information about the event</param>
		private void RaiseFinished(object sender, EventArgs e)
		{
			if (Finished == null) return;
			Finished(sender, e);
		}
		
		/// <summary>
        /// This method informs all subscribers that the audio framework has experienced a problem.
		/// </summary>
		/// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
		protected void RaiseMediaError(object sender, ErrorEventArgs e)
		{
			Log.MethodEntry();
			if (MediaError != null) MediaError(sender, e);
		}

        /// <summary>
        /// This method informs all subscribers that the audio sink has changed.
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
        private void RaiseAudioSinkChanged(object sender, EventArgs e)
        {
            if (AudioSinkChanged == null) return;
            AudioSinkChanged(sender, e);
        }

        /// <summary>
        /// This method informs all subscribers that we have closed a stream or player
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Information about the event</param>
        protected void RaiseClosed(object sender, EventArgs e)
        {
            Log.MethodEntry();
            if (Closed != null) Closed(sender, e);
        }

		#endregion
    }
}
