/*
 * Plays music tracks and radio streams through an engine object backed by a separate server
 * process, and exposes playback, seeking, volume and output routing. The engine is created lazily
 * by the private Engine property, or directly by Launch, and is subscribed with OnSubscribe as the
 * callback, which hooks the disposing, server-disposed, error, finished and streaming events. Exit
 * drops the engine and mixer, asks the remote engine to exit, and waits for the server-disposed
 * callback to signal m_serverKilled before raising Closed. StreamTo switches output by exiting the
 * current engine and starting a new one bound to the new mixer.
 */
using System;
using System.Threading;
using System.IO;

using Calbelia;
using Calbelia.IO;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.Resources;
using Calbelia.Configuration;
using Calbelia.Configuration.Registry;
using Calbelia.Runtime.Remoting;

using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Engine;

using Calbelia.StreamPoint.Source.Music.Applications;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Status=Calbelia.StreamPoint.Source.Music.Applications.Core.Status;


namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Summary description for WMPPlayer.
	/// </summary>

	public class WMPPlayer : MusicPlayerBase, IMusicPlayer, IAudioSource, IVolume
	{
		private const int SuscribeTimeout    = 5000;
		
		#region Delegates

		#endregion
		
		#region Events

		#endregion

		#region Class attributes

        [NonSerialized] private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Registry command line used to locate the player; it can refer to WMPExecutableName,
        /// declared below it, because constants are resolved at compile time.
        /// </summary>
        private const string WMPRegistryKeyPath  = @"HKEY_CLASSES_ROOT\applications\" + WMPExecutableName + @"\shell\open\command\";
        private const string WMPExecutableName = "wmplayer.exe";
        #endregion Class attributes

        #region Instance attributes
	
        private IApplicationManager m_applicationManager;
		/// <summary>
		/// Signalled by the server-disposed callback and waited on by Exit; it is auto-reset, so
		/// each signal satisfies one wait.
		/// </summary>
		private AutoResetEvent m_serverKilled;
        private IMixer m_mixer;
        /// <summary>
        /// Null whenever no engine exists; IsRunning reports exactly this, and the Engine property
        /// recreates the engine on demand.
        /// </summary>
        private IWMPPlayerEngine m_engine;
        /// <summary>
        /// Set by Play(IMusicTrack) and cleared by Play(IRadio); SeekForward uses its Time as the
        /// upper limit.
        /// </summary>
        private IMusicTrack m_currentTrack;
        #endregion Instance attributes

        /// <summary>
        /// Initializes a new instance of the <see cref="WMPPlayer"/> class.
        /// </summary>
        public WMPPlayer(IMusicApplication parent, IPlayerConfiguration configuration, IMusic music)
		 :base(parent, configuration, MusicApplicationIds.WMP      ,music )
		{
            Initialize();
		}


        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose(bool disposing) 
		{
            Log.Info(String.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id), new object[0]);

            try 
            {
                // Calls the remote Exit directly rather than this class's Exit, so Dispose neither
                // waits for the server nor raises Closed; base.Dispose runs even if the remote
                // call throws.
                if (m_engine != null)
                {
                    m_engine.Exit();
                }
            } 
            finally 
            {
				base.Dispose(disposing);
            }
		}


        #region Membres de IWMPPlayer

        public bool IsRunning
        {
            // Reading Status, a position or the volume recreates the engine, so this turns true
            // again after any such call.
            get { return m_engine != null; }
        }
        public void Launch()
        {
            Log.MethodEntry();

            // Starts the engine at once instead of waiting for the first access through Engine.
            CreateEngine();
        }

        /// <summary>
        /// Exits the application processus
        /// </summary>
        /// <returns>false when unable to close</returns>
        public bool ExitConditionally()
        {
            // Returns true whenever Exit completes; otherwise the exception from Exit propagates.
            Exit();
            return true;
        }

		public void Exit()
		{
            lock (this)
            {
                // Engine and mixer are cleared before contacting the server, so even if the exit
                // then fails the player counts as not running, and the next engine access creates
                // a fresh engine.
                IWMPPlayerEngine engine = m_engine;
                if (engine == null)
                {
                    return;
                }

                m_engine = null;
                m_mixer = null;

                bool exited = false;
                // WaitOne takes milliseconds, so this waits four operation timeouts, e.g. 5000
                // gives 20000 ms.
                int timeout = m_configuration.OperationTimeout * 4;
                
                bool expected = false;
                try
                {
                    // Call exit in the remoted engine
                    engine.Exit();

                    // Wait for the server kill event appear
                    exited = m_serverKilled.WaitOne(timeout, false);
                }
                catch (Exception e)
                {
                    FatalException.Rethrow(e);
                    expected = true;
                }
                finally
                {
                    // A wait that times out, or any non-fatal failure of the remote call, ends in
                    // ApplicationNotAvailableException, and Closed is then not raised.
                    if (!exited || expected)
                    {
                        throw new ApplicationNotAvailableException("WMP is not exited");
                    }
                }
            }

            // Raised outside the lock, and only after the server has confirmed its disposal.
            RaiseClosed(this, EventArgs.Empty);
        }

		public virtual Status Status
		{
			// Goes through Engine, so reading the status starts an engine if none is running.
			get { return Engine.Status; }
		}


        public void SeekForward()
        {
            // Seeks in steps of 5 and never past the current track length; a radio has no
            // length, so nothing happens while one plays.
            if (CurrentTrack == null) return;
            // Example: position 198 with a track Time of 200 gives min(200, 203) = 200.
            Engine.CurrentPosition = Math.Min(CurrentTrack.Time, Engine.CurrentPosition + 5);
        }

        public void SeekBackward()
        {
            // No track check is needed here because the result is floored at 0; from 3 it goes to
            // 0.
            Engine.CurrentPosition = Math.Max(0, Engine.CurrentPosition - 5);
        }

		public int CurrentPosition
		{
			get { return Engine.CurrentPosition; }
			set 
			{ 
				Engine.CurrentPosition = value; 
			}
		}


		public void Play(IMusicTrack track)
		{
			// A null track or an empty Url throws before the current track changes.
			Require.IsNotNull(track);
			Require.IsNotEmpty(track.Url);

            // Only tracks set the current track; playing a radio clears it.
            m_currentTrack = track;
			Engine.Play(track.Url);
		}


		public void Play(IRadio radio)
		{
			Require.IsNotNull(radio);
			Require.IsNotEmpty(radio.Url);

			m_currentTrack = null;
			Engine.Play(radio.Url);
		}

		public void Pause()
		{
			Engine.Pause();
		}


		public void Stop()
		{
			Engine.Stop();
		}

		public void BeginStop()
		{
			Engine.BeginStop();
		}

		public string CurrentAudioSink
		{
			get
			{
				// Copied to a local because Exit can null the field from another thread between
				// the null check and the read.
				IMixer mixer = m_mixer;
				return (mixer == null) ? string.Empty : mixer.Name;
			}
		}

        public void StreamToDefault()
        {
        }

		public bool StreamTo(IMixer mixer)
		{
			Require.IsNotNull(mixer);

			// Since mixer is non-null, this reduces to a reference comparison: passing the current
			// mixer again returns false and leaves the engine running.
			if ((m_mixer == null) || (m_mixer != mixer))
			{
                // Monitor locks are reentrant, so Exit and Engine can take this same lock inside
                // the block.
                lock (this)
                {
                    // Exit clears m_mixer, so the new mixer is assigned only after it; with no
                    // engine running, Exit returns at once.
                    Exit();

                    m_mixer = mixer;

                    try
                    {
                        // Engine creates a new engine here, since Exit left m_engine null.
                        Engine.StreamTo(m_mixer);
                    }
                    catch (Exception e)
                    {
                        FatalException.Rethrow(e);
                        // Non-fatal failures are reported as ApplicationNotAvailableException, and
                        // by then m_mixer already holds the new mixer.
                        throw new ApplicationNotAvailableException("WMP is started");
                    }

                    return true;
                }
            }
			else
			{
				return false;
			}
		}

        #region Membres de IVolume
        #region IsLevelEditable

        public override bool CanChange
		{
			// Always true, so callers may change the volume.
			get { return true; }
		}
        #endregion

        #region Level

        /// <summary>
        /// Get the wmp level [0;100]
        /// </summary>
        public int Level
        {
            get
            {
                try
                {
                    // A failed remote read is logged and reported as level 0.
                    return Engine.Level;
                }
                catch (Exception e)
                {
		            Log.Warning(e);
		            return 0;
                }
            }
            set
            {
                try
                {
                    Engine.Level = value;
                }
                catch (Exception e)
                {
		            // A failed write is only logged, with no exception reaching the caller.
		            Log.Warning(e);
                }
            }
        }
        #endregion

        #region Mute

        public bool Mute
        {
            get
            {
                try
                {
                    return Engine.Mute;
                }
                catch (Exception e)
                {
		            Log.Warning(e);
		            // On failure the player is reported as muted.
		            return true;
                }
            }
            set
            {
                try
                {
                    Engine.Mute = value;
                }
                catch (Exception e)
                {
		            Log.Warning(e);
                }
            }
        }
        #endregion
        #endregion Membres de IVolume

        #endregion Membres de IWMPPlayer

        #region Private or Protected Methods

        #region private void GetWMPInstallationPath()

        private static string WMPInstallationPath
        {
            get
            {
                IConfiguration reg = new RegistryManager();
                string stringToPath = reg.GetString(WMPRegistryKeyPath, string.Empty);

                // With no registry value this returns null, and WMPExecutablePath then yields just
                // the executable name, because concatenating null adds nothing.
                if (stringToPath.Length == 0)
                {
                    return null;
                }

                // Keeps the text before the space that precedes /Open, e.g. X:\Media\wmplayer.exe
                // /Open "%L" gives X:\Media\wmplayer.exe; if /Open is missing, IndexOf returns -1,
                // the length becomes -2 and Substring throws ArgumentOutOfRangeException.
                int  positionV = stringToPath.IndexOf("/Open")-1;
                string path = stringToPath.Substring(0, positionV);

                // Path.GetDirectoryName reduces the executable path to its folder, X:\Media in the
                // example.
                return PathServices.ForceDirectory(Path.GetDirectoryName(path));
            }
        }

        private static string WMPExecutablePath
        {
            get { return WMPInstallationPath + WMPExecutableName; }
        }

        #endregion private void GetWMPInstallationPath()

        #region Intialize()

        private void Initialize()
        {
            // CreateEngine later requires this manager to report the server as running.
            m_applicationManager = ApplicationManager.Create("Streampoint.WMPServer.exe"); 

            // Create the ServerKilled event, Auto-reset to False and Non-signaled
            m_serverKilled = new AutoResetEvent(false);
            m_engine = null;
        }
        #endregion private void Intialize()

        #region OnSubscribe(object sender, EventArgs e)

        private void OnSubscribe(object sender, EventArgs e)
        {
            // Attaches the client side events to the client. Necessary as we don't know if the server
            // has been started after a normal boot or from the dialer.
            EventReceiver receiver = EventReceiver.Get((IEventSender)(IWMPPlayerEngine)sender);
            receiver.AddEvent(EventIds.Disposing, new EventHandler(OnEngineDisposing));

            // We need to receive the server disposed event because the remote server seems to
            // self destroy after deconnecting the client. We trap that event to be sure the
            // server is completly destroyed.
            receiver.AddEvent(EventIds.ServerDisposed, new EventHandler(OnServerDisposed));
            // The media error, finished and streaming handlers are attached only here, once the
            // subscription callback has run.
            RegisterEvents();
        }

        public void OnEngineDisposing(object sender, EventArgs e)
        {
        }
        #endregion private void OnSubscribe(object sender, EventArgs e)

        #region private WMPEngine Engine

        private IWMPPlayerEngine Engine
        {
            get
            {
                // Concurrent first accesses through this property create a single engine, and
                // calls here are serialised with Exit and StreamTo, which take the same lock.
                lock (this)
                {
                    if (m_engine == null)
                    {
                        CreateEngine();

                        return m_engine;
                    }

                    return m_engine;
                }
            }
        }

        private void CreateEngine()
        {
            // Assigned before subscribing so that RegisterEvents, reached through OnSubscribe, can
            // read m_engine.
            m_engine = WMPPlayerEngine.Create();
            
            // from now, we can't use that instance without suscribing to the remoting server
            EventReceiver.Get((IEventSender)m_engine).Subscribe(new EventHandler(OnSubscribe));

            // Throws when the server process is not running.
            Require.IsTrue(m_applicationManager.Running, string.Format("{0} not running", m_applicationManager.Path));

            // Passes the configured timeout on to the engine; Exit waits four times this value.
            m_engine.OperationTimeout = m_configuration.OperationTimeout;
        }
        #endregion private WMPEngine Engine

        #region private void AttachToEngineEvents()

        private void RegisterEvents()
        {
            EventReceiver.Get((IEventSender)m_engine).AddEvent(EventIds.MediaError, new EventHandler(OnError));
            EventReceiver.Get((IEventSender)m_engine).AddEvent(EventIds.MediaFinished, new EventHandler(OnFinished));
            EventReceiver.Get((IEventSender)m_engine).AddEvent(EventIds.OnStreaming, new EventHandler(OnStreaming));
        }

        #endregion private void AttachToEngineEvents()

        private IMusicTrack CurrentTrack
        {
            get { return m_currentTrack; }
        }
       
        #region private void OnServerDisposed(object sender, EventArgs e)

        private void OnServerDisposed(object sender, EventArgs e)
        {
            // Signals on a thread-pool thread through BeginInvoke, so the remote callback returns
            // without waiting for Exit to resume.
            new EventHandler(OnAsynchServerDisposed).BeginInvoke(sender, e, null, this);
        }

        private void OnAsynchServerDisposed(object sender, EventArgs e)
        {
            // This method is always called after OnClosed method
            m_serverKilled.Set();
        }

        #endregion private void OnServerDisposed(object sender, EventArgs e)

        #region EngineEvents attributes

        private void OnError(object sender, EventArgs e)
        {
            // Re-raised with this player as the sender; arguments of any other type arrive as
            // null.
            RaiseMediaError(this, e as Applications.Core.ErrorEventArgs);
        }

        private void OnFinished(object sender, EventArgs e)
        {
            // Unlike OnError, passes the engine's sender and arguments through unchanged.
            RaiseFinished(sender, e);
        }

        private void OnStreaming(object sender, EventArgs e)
        {
            // Keeps the engine's sender; arguments that are not StreamingEventArgs arrive as null.
            RaiseStreaming(sender, e as  Applications.Core.StreamingEventArgs);
        }
        #endregion EngineEvents attributes

        #endregion Private or Protected Methods
        
    } //  class WMPPlayer

}//namespace Calbelia.StreamPoint.Source.Music.Engine
