using System;
using System.Threading;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Engine;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
   /// <summary>
   /// Represents the MusicMatchJukebox music applications part of type player.
   /// </summary>
    public class MusicMatchPlayer: MusicPlayerBase, IMusicPlayer, IAudioSource, IVolume
   {
      /// <summary>
      /// MusicMatchPlayer constructor.
      /// </summary>
      /// <param name="parent">The parent of this player.</param>
      /// <param name="configuration">The player configuration.</param>
      /// <param name="music">The owner music.</param>
      public MusicMatchPlayer(
         IMusicApplication parent,
         IPlayerConfiguration configuration,
         IMusic music) : 
         base(
            parent,
            configuration,
            MusicApplicationIds.MusicMatch,
            music)
      {
         // Event handlers are attached here, so the MusicMatch instance of the parent must already
         // exist when the player is constructed.
         Initialize();
      }

      protected override void Dispose(bool disposing)
      {
         Log.Info(string.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id));

         try
         {
            // Handlers are detached only on explicit disposal; a finalizer-driven call leaves the
            // managed event sources untouched.
            if (disposing)
            {
               UnregisterEvents();
            }
         }
         finally
         {
            // Runs even if detaching handlers throws, so the base class always releases its own
            // resources.
            base.Dispose(disposing);
         }
      }

      /// <summary>
      /// Returns true if MusicMatchJukebox jukebox is currently running; 
      /// false otherwise.
      /// </summary>
      public bool IsRunning
      {
         get
         {
            return MusicMatch.Running;
         }
      }

      /// <summary>
      /// Launches MusicMatchJukebox MusicMatchJukebox jukebox if it is not already running. 
      /// If MusicMatchJukebox is already running, nothing is done.
      /// </summary>
      public void Launch()
      {
         Log.MethodEntry();
         MusicMatch.Launch();
      }

      /// <summary>
      /// Exits MusicMatchJukebox jukebox only if it was originally launched by this instance.
      /// </summary>
      /// <returns>True if succeeded; false otherwise.</returns>
      public bool ExitConditionally()
      {
         try
         {
            // Any failure while exiting is logged and reported as false rather than propagated to
            // the caller.
            return MusicMatch.ExitConditionally();
         }
         catch (Exception e)
         {
            Log.Error(e);
            return false;
         }
      }
      
      /// <summary>
      /// Exits the MusicMatchJukebox jukebox.
      /// </summary>
      public void Exit()
      {
         try
         {
            MusicMatch.Exit();
         }
         catch (Exception e)
         {
            Log.Error(e);
         }
      }

      /// <summary>
      /// Returns an enumeration of labels describing the actual status of the MusicMatchJukebox player part.
      /// </summary>
      /// <see cref="Status"/>
      public virtual Status Status
      {
         get
         {
            return m_status;
         }
      }

      /// <summary>
      /// Forwards the currently playing track.
      /// </summary>
      public void SeekForward()
      {
         MusicMatch.Post(Applications.MusicMatch.Commands.Forward);
      }

      /// <summary>
      /// Backwards the currently playing track.
      /// </summary>
      public void SeekBackward()
      {
         MusicMatch.Post(Applications.MusicMatch.Commands.Rewind);
      }

      /// <summary>
      /// Represents the playing poition in the currently played track.
      /// 
      /// Note: Position range from 0 to 10000.
      /// </summary>
      /// <remarks>
      /// NOT SUPPORTED BY MusicMatch.
      ///
      /// Get returns -1 always. Assignments are silently ignored.
      /// </remarks>
      public int CurrentPosition
      {
         get
         {
            // The jukebox gives no position, so -1 is the fixed answer and callers must treat it
            // as unknown.
            return -1;
         }

         set
         {
         }
      }

      /// <summary>
      /// Plays the specified track.
      /// </summary>
      /// <param name="track">The track to play.</param>
      public void Play(IMusicTrack track)
      {
         Require.IsNotNull(track);
         Require.IsNotEmpty(track.Url);
         // The track is addressed only by its URL, so an empty URL is rejected before the command
         // is posted.
         MusicMatch.Post(Applications.MusicMatch.Commands.PlayTrack, track.Url);
      }

      /// <summary>
      /// Plays the specified radio.
      /// </summary>
      /// <param name="radio">The radio to play.</param>
      public void Play(IRadio radio)
      {
         Require.IsNotNull(radio);
         Require.IsNotEmpty(radio.Url);
         // Radio stations are played by URL through a separate command from tracks.
         MusicMatch.Post(Applications.MusicMatch.Commands.PlayRadio, radio.Url);
      }

      /// <summary>
      /// Pauses playing.
      /// If playing is paused, nothing is done.
      /// </summary>
      public void Pause()
      {
         MusicMatch.Post(Applications.MusicMatch.Commands.Pause);
      }

      /// <summary>
      /// Stops playing (i.e. stop any current playing and go back to beginning).
      /// If playing is stopped, nothing is done.
      /// </summary>
      public void Stop()
      {
         MusicMatch.Post(Applications.MusicMatch.Commands.Stop);
      }

      /// <summary>
      /// Begin the process of stopping the player. 
      /// This may be a no-op.
      /// The player is not stopped until it raises the "Stopped" event.
      /// If playing is already in the process of stopping, nothing is done.
      /// </summary>
      public void BeginStop()
      {
         // Posts the same command as Stop; completion is signalled later through the jukebox
         // events, not by this call.
         MusicMatch.Post(Applications.MusicMatch.Commands.Stop);
      }

      /// <summary>
      /// The device-neutral name of the audio sink the player is streaming to.
      /// </summary>
      public string CurrentAudioSink
      {
         get
         {
            return MusicMatch.CurrentAudioSink;
         }
      }

      /// <summary>
      /// Streams the player to its initial audio sink.
      /// </summary>
      public void StreamToDefault()
      {
         MusicMatch.StreamToDefault();
      }

      private int GetMixerIndex(string mixerList, string targetName)
      {
         // The mixer list is a semicolon-separated string, and the resulting index is the position
         // within that list.
         String[] mixers = mixerList.Split(';');

         for (int i = 0; i < mixers.Length; i++)
         {
            // Matches on prefix, so a mixer name that is a leading part of the target name counts
            // as found. The first match wins, for example "Line" in "Line;Speakers" matches the
            // target "Line Out" at index 0.
            if (targetName.StartsWith(mixers[i]))
            {
               return i;
            }
         }

         return -1;
      }

      private void SetMixerDevices(IAudioSink target)
      {
         // Waits five seconds before querying, then allows the query up to 10000 for its answer.
         Thread.Sleep(5000);
         string mixerList = MusicMatch.Get(Queries.GetMixers, 10000);
         int mixerIndex = GetMixerIndex(mixerList, target.FriendlyName);
         // The call fails the contract when no mixer name prefixes the target's friendly name.
         Require.IsTrue(mixerIndex != -1);
         MusicMatch.Post(Applications.MusicMatch.Commands.SetOutputMixer, mixerIndex.ToString());
      }

      private void OnError(object sender, ErrorEventArgs e)
      {
         // An error ends playback, so the status is reset before the error is passed on.
         m_status = Status.Stopped;
         RaiseMediaError(this, e);
      }
        
      private void OnFinished(object sender, EventArgs e)
      {
         m_status = Status.Stopped;
         RaiseFinished(sender, e); 
      }

      private void OnPaused(object sender, EventArgs e)
      {
         m_status = Status.Paused;
      }

      private void OnPlaying(object sender, EventArgs e)
      {
         m_status = Status.Playing;
      }

      private void OnStopped(object sender, EventArgs e)
      {
         m_status = Status.Stopped;
      }

      private void OnStreaming(object sender, StreamingEventArgs e)
      {
         RaiseStreaming(sender, e);
      }

      private void OnClosed(object sender, System.EventArgs e)
      {
         RaiseClosed(sender, e);
      }

      private void ResumePlay()
      {
         // Sends Play again only when the last known status was Playing.
         if (Status == Status.Playing)
         {
            MusicMatch.Post(Applications.MusicMatch.Commands.Play);
         }
      }

      #region IVolume Members

      /// <summary>
      /// MusicMatchJukebox output volume control.
      /// </summary>
      /// <remarks>
      /// Volume value from 0 (mute) to 10000 (maximum volume).
      /// </remarks>
      public int Level
      {
         get 
         {
            return m_level;
         }

         set 
         {
            // The command is posted before the cached level is updated, so the getter returns the
            // requested value, not one read back from the jukebox.
            MusicMatch.Post(Applications.MusicMatch.Commands.Volume, value.ToString());
            m_level = value;
         }
      }

      /// <summary>
      /// MusicMatchJukebox output volume mute control.
      /// </summary>
      public bool Mute
      {
         get 
         {
            return m_mute;
         }

         set 
         {
            // The assigned value is ignored; every set toggles both the cached flag and the
            // jukebox mute state.
            m_mute = !m_mute;
            MusicMatch.Post(Applications.MusicMatch.Commands.Mute);
         }
      }

      private void GetVolume()
      { 
         string currentVolume = MusicMatch.Get(Queries.GetVolume, 10000);
         int level = 0;

         try
         {
            // A reply that does not parse as a number leaves the level at 0.
            level = Convert.ToInt32(currentVolume);
         }
         catch
         {
         }

         m_level = level;
      }

      #endregion

      #region IMusicPlayer Members

      /// <summary>
      /// Streams the player to the specified device.
      /// </summary>
      /// <param name="mixer">The device to stream to.</param>
      /// <returns>True if streaming is set successfully; false otherwise.</returns>
      public bool StreamTo(IMixer mixer)
      {
         if (MusicMatch.StreamTo(mixer))
         {
            // After streaming has been switched to the mixer successfully, the local jukebox is
            // shut down.
            Exit();
            return true;
         }

         return false;
      }

      #endregion

      private MusicMatchApplication Parent
      {
         get
         {
            // Yields null when the parent is not a MusicMatchApplication, and then MusicMatch
            // throws on access.
            return base.Parent as MusicMatchApplication;
         }
      }

      private IMusicMatch MusicMatch
      {
         get
         {
            return Parent.MusicMatch;
         }
      }

      private void Initialize()
      {
         RegisterEvents();
      }

      private void RegisterEvents()
      {
         MusicMatch.Error += new ErrorEventHandler(OnError);
         MusicMatch.Finished += new EventHandler(OnFinished);
         MusicMatch.Paused += new EventHandler(OnPaused);
         MusicMatch.Playing += new EventHandler(OnPlaying);
         MusicMatch.Stopped += new EventHandler(OnStopped);
         MusicMatch.Streaming += new StreamingEventHandler(OnStreaming);
         MusicMatch.Closed += new EventHandler(OnClosed);
      }

      private void UnregisterEvents()
      {
         // Removal works because delegates built from the same instance method compare equal.
         MusicMatch.Error -= new ErrorEventHandler(OnError);
         MusicMatch.Finished -= new EventHandler(OnFinished);
         MusicMatch.Paused -= new EventHandler(OnPaused);
         MusicMatch.Playing -= new EventHandler(OnPlaying);
         MusicMatch.Stopped -= new EventHandler(OnStopped);
         MusicMatch.Streaming -= new StreamingEventHandler(OnStreaming);
         MusicMatch.Closed -= new EventHandler(OnClosed);
      }


      [NonSerialized]
      private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

      private int m_level;
      private bool m_mute;
      private Status m_status;
      private ManualResetEvent m_directorLaunched = new ManualResetEvent(false);
   }
}
