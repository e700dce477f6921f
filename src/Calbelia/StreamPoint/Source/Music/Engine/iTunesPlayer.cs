/*
 * Drives iTunes playback, seeking, volume and audio routing for the program's player interface by
 * forwarding each call to the parent application's iTunes object. When playback is routed to a
 * mixer, the mixer returned by Select is kept in m_previous. It is reselected and cleared when
 * iTunes finishes, streams or closes, on unsubscribe, and on disposal. m_previous and access to
 * the iTunes object are guarded by a lock on this instance. Event handlers are attached in the
 * constructor and detached on disposal.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.IO;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Applications.iTunes;
using Calbelia.StreamPoint.Source.Music.Core;
using Log = Calbelia.Diagnostics.Log.Log;
using Math = System.Math;


namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class iTunesPlayer : MusicPlayerBase, IMusicPlayer, IAudioSource, IVolume
    {
        [NonSerialized] private static Log Log = new Log();
        public iTunesPlayer(iTunesApplication parent, IPlayerConfiguration configuration, IMusic music)
            : base(parent, configuration, MusicApplicationIds.iTunes, music)
        {
            Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            Log.Info(string.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));
            try
            {
                // Disposal detaches the handlers and restores any saved mixer; the base disposal
                // runs even if that throws.
                if (disposing) UnregisterEvents();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        public override void OnUnsubscribeStreaming()
        {
            // Unselect the Iolanta IAudioSink if is was streaming
            if (m_previous != null) m_previous.Select();
            // Clearing it lets a later StreamTo or Pause save a new mixer.
            m_previous = null;
        }
        #region Player interface

        public bool IsRunning
        {
            get { return iTunes.Running; }
        }

        public void Launch()
        {
            Log.MethodEntry();
            iTunes.Launch();
        }

        public bool ExitConditionally()
        {
            Log.MethodEntry();
            return iTunes.ExitConditionally();
        }

        public void Exit()
        {
            Log.MethodEntry();
            iTunes.Exit();
        }


        public Status Status
        {
            get { return iTunes.Status; }
        }

        public void SeekForward()
        {
            // Seeking forward needs the current track so it can stop at its duration: position 118
            // of 120 becomes 120, not 123.
            if (iTunes.CurrentTrack == null) return;
            iTunes.PlayerPosition = Math.Min(iTunes.CurrentTrack.Duration, iTunes.PlayerPosition + 5);
        }

        public void SeekBackward()
        {
            // Clamped at 0, so seeking backward from position 3 gives 0.
            iTunes.PlayerPosition = Math.Max(0, iTunes.PlayerPosition - 5);
        }


        public int CurrentPosition
        {
            get
            {
                return iTunes.PlayerPosition;
            }
            set
            {
                iTunes.PlayerPosition = value;
            }
        }

        public void Play(IMusicTrack track)
        {
            // Both Play overloads require a non-null item with a non-empty Url; a track is played
            // as a file, and a radio is opened as a URL.
            Require.IsNotNull(track);
            Require.IsNotEmpty(track.Url);
            iTunes.PlayFile(track.Url);
        }

        public void Play(IRadio radio)
        {
            Require.IsNotNull(radio);
            Require.IsNotEmpty(radio.Url);
            iTunes.OpenUrl(radio.Url);
        }

        public void Pause()
        {
            // Only when iTunes is playing, has a current mixer and nothing is saved yet, the value
            // returned by selecting that mixer is kept for later restoring.
            if (iTunes.CurrentMixer != null && iTunes.Status == Status.Playing && m_previous == null) m_previous = iTunes.CurrentMixer.Select();
            iTunes.Pause();
        }

        public void Stop()
        {
            iTunes.Stop();
        }

        public void BeginStop()
        {
            iTunes.BeginStop();
        }
        #endregion

        #region Mixer interface

        public string CurrentAudioSink
        {
            get { return iTunes.CurrentAudioSink; }
        }

        public void StreamToDefault()
        {
            iTunes.StreamToDefault();
        }

        public bool StreamTo(IMixer mixer)
        {
            // This is the same lock taken by the iTunes property and the event handlers; the
            // monitor is reentrant, so reading iTunes inside it does not block.
            lock (this)
            {
                try
                {
                    // Store current IAudioSource if any
                    if (m_previous == null) m_previous = mixer.Select();
                    // Only the first call saves a mixer; later calls keep the original until it is
                    // restored.
                    return iTunes.StreamTo(mixer);
                }
                catch
                {
                    // Just in case of failure, statements form Stop operation
					if (m_previous != null) m_previous.Select();
                    m_previous = null;
                    // On failure, the saved mixer is restored and cleared before the exception is
                    // rethrown to the caller.
                    throw;
                }
            }
        }


        public int Level
        {
            get { return iTunes.SoundVolume; }
            set { iTunes.SoundVolume = value; }
        }

        public bool Mute
        {
            get { return iTunes.Mute; }
            set { iTunes.Mute = value; }
        }

        public override bool CanChange
        {
            // Always true for this player.
            get { return true; }
        }
        #endregion

        #region Dependants

        private iTunesApplication Parent
        {
            get { return base.Parent as iTunesApplication; }
        }

        private IiTunes iTunes
        {
            get
            {
                // The lock is held only while the parent's object is read; calls on the returned
                // object run outside it.
                lock (this)
                {
                    return Parent.iTunes;
                }
            }
        }
        #endregion

        #region Internal

        private void Initialize()
        {
            RegisterEvents();
        }

        private void RegisterEvents()
        {
            // Handlers are added once, from the constructor, and removed with the same delegates
            // in UnregisterEvents.
            iTunes.Streaming += OnStreaming;
            iTunes.Finished += OnFinished;
            iTunes.Closed += OnClosed;
        }

        /// <summary>
        /// Mixer saved by StreamTo or Pause; it is null when nothing needs restoring.
        /// </summary>
        private IMixer m_previous;
        private void UnregisterEvents()
        {
            lock (this)
            {
                // Reselect the Iolanta IAudioSink ifit was streaming
                if (m_previous != null) m_previous.Select();
                m_previous = null;
            }

            // Unsubscribing happens after the restore and outside the lock.
            iTunes.Streaming -= OnStreaming;
            iTunes.Finished -= OnFinished;
            iTunes.Closed -= OnClosed;
        }

        private void OnFinished(object sender, EventArgs e)
        {
            lock (this)
            {
                // Reselect the Iolanta IAudioSink if it was streaming by default
                if (m_previous != null) m_previous.Select();
                m_previous = null;
            }

            // Each handler restores the saved mixer before this player's own subscribers receive
            // the event.
            RaiseFinished(sender, e);
        }

        private void OnStreaming(object sender, StreamingEventArgs e)
        {
            lock (this)
            {
                // Reselect the Iolanta IAudioSink if it was streaming by default
                if (m_previous != null) m_previous.Select();
                m_previous = null;
            }

            RaiseStreaming(sender, e);
        }

        private void OnClosed(object sender, EventArgs e)
        {
            lock (this)
            {
                // Reselect the Iolanta IAudioSink if it was streaming by default
                if (m_previous != null) m_previous.Select();
                m_previous = null;
            }
            RaiseClosed(sender, e);
        }
        #endregion
    }
}
