/*
 * Plays music tracks through a DirectShow graph that is created on first use and rebuilt after
 * every teardown, optionally routed to a named mixer's renderer. Public play, pause, stop and
 * routing calls funnel into private helpers that drive the graph, update the player's own status
 * field and start or stop a progress timer. The timer raises streaming events carrying the
 * duration and remaining time. A saved volume and mute flag are reapplied to each newly rendered
 * graph. When the graph reports it has finished, the graph is disposed, the status becomes
 * Finished and listeners are told.
 */
using System;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.DirectShow;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine {
    public class DirectXPlayer : MusicPlayerBase, IMusicPlayer {
        private enum SkipDirection {None=0, Forward=1, Backward=2};
        private const int SkipTime = 400;
        /// <summary>
        /// Passed to the progress timer's Start as its interval, so it sets how often streaming
        /// events are raised.
        /// </summary>
        private const int SkipDelay = 1000;
		
		[NonSerialized()]
		private static Log Log = new Log();
        private Calbelia.Timers.Timer m_progressTimer;
        private GraphBuilder m_graphBuilder;
		// Is it important to manage a default renderer seperately ? 
        private string m_currentRenderer;
        /// <summary>
        /// Volume to reapply to a newly rendered graph or on unmute; starts at the base class
        /// Maximum.
        /// </summary>
        private int m_savedVolume;
        private Boolean m_mute;
        public int m_skipCount;
        private string m_currentUrl;
		/// <summary>
		/// Status is kept here rather than read from the graph; the Stop, Pause and Play helpers
		/// and the finished handler each set it.
		/// </summary>
		private Status m_status;

        public DirectXPlayer(IMusicApplication parent, IPlayerConfiguration configuration): base(parent, configuration, MusicApplicationIds.DirectX, null) {
			m_savedVolume = Maximum;
			m_mute = false;
		}

        /// <summary>
        /// When disposing is true, Exit tears down the graph and raises Closed; the base dispose
        /// still runs if that throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
			Log.MethodEntry(disposing);
			try {
                if (disposing) {
                    Exit();
                }
            } finally {
                base.Dispose(disposing);
            }
        }

        #region IAudioSource Members

        public string CurrentAudioSink {
            get { return m_currentRenderer; }
        }

        public void StreamToDefault() {
            m_currentRenderer = null;
        }

        /// <summary>
        /// Status and position are read before StopGraph because StopGraph overwrites the status
        /// with Stopped. For Stopped or Finished the renderer is only recorded, to be used by the
        /// next Play. Example: paused at position 42, the file is re-rendered on the mixer, moved
        /// to 42 and left paused.
        /// </summary>
        public Boolean StreamTo(IMixer mixer) {
			Int32 position = 0;
			position = CurrentPosition;
			Status status = m_status;
			StopGraph();
			m_currentRenderer = mixer.Name;
			switch (status) {
				case Status.Playing:
					GraphBuilder.RenderFile(m_currentUrl, m_currentRenderer);
					GraphBuilder.CurrentPosition = position;
					PlayGraph();
					RestoreVolume();
					break;
				case Status.Paused:
					GraphBuilder.RenderFile(m_currentUrl, m_currentRenderer);
					GraphBuilder.CurrentPosition = position;
					PauseGraph();
					RestoreVolume();
					break;
			}
			return true;
        }

        #endregion

        #region IMusicApplicationPart members

        public Boolean IsRunning {
            get {return true;}
        }

        public void Launch() {
			Log.MethodEntry();
        }

        public Boolean ExitConditionally() {
            Log.MethodEntry();
            Exit();
            return true;
        }

        public void Exit() {
			Log.MethodEntry();
            KillGraph();
            RaiseClosed(this, EventArgs.Empty);
        }

		#endregion

		#region IMusicPlayer members

		public virtual Status Status {
			get {return m_status;}
		}

        /// <summary>
        /// Clamps to just under the rounded duration; with a duration of 180.6 and a position of
        /// 178, 178 + 5 = 183 is cut to 181 - 1 = 180.
        /// </summary>
        public void SeekForward() {
            GraphBuilder.CurrentPosition = Math.Min(Convert.ToInt32(Duration) - 1, CurrentPosition + 5);
        }

        public void SeekBackward() {
            GraphBuilder.CurrentPosition = Math.Max(0, CurrentPosition - 5);
        }

		public Int32 CurrentPosition {
			// Convert.ToInt32 rounds the graph's double position to the nearest integer, ties to
			// even.
			get {return Convert.ToInt32(GraphBuilder.CurrentPosition);}
			set {GraphBuilder.CurrentPosition = value;}
		}

		/// <summary>
		/// The URL is kept so StreamTo can re-render the same track on another renderer. A null
		/// renderer means the graph's default output. The volume is restored before starting, and
		/// the private Play starts from position 0.
		/// </summary>
		public void Play(IMusicTrack track) {
			Require.IsNotNull(track);
			Require.IsNotEmpty(track.Url);
			StopGraph();
			m_currentUrl = track.Url;
            if (m_currentRenderer == null) {
				m_currentRenderer = null;
				GraphBuilder.RenderFile(track.Url);
            } else {
                GraphBuilder.RenderFile(track.Url, m_currentRenderer);
            }
			RestoreVolume();
			Play();
		}

		public void Play(IRadio radio) {
            throw new NotSupportedException(string.Format("DirectX attempts to stream radio {0}", radio.Name));
		}

		/// <summary>
		/// Toggles between states: a paused track resumes where it stopped, a playing one pauses,
		/// and Stopped or Finished are left alone.
		/// </summary>
		public void Pause() {
			if (m_status == Status.Paused) {
				PlayFromCurrentPosition();
			} else if (m_status == Status.Playing) {
				PauseGraph();
			}
		}

		/// <summary>
		/// Disposes the whole graph rather than only stopping it, so the next call builds a fresh
		/// one.
		/// </summary>
		public void Stop() {
			KillGraph();
		}

		public void BeginStop() {
			KillGraph();
		}

        #endregion

        #region IVolume members

		/// <summary>
		/// Probes support by reading the volume and writing the same value back; any exception
		/// means volume cannot be changed. Reading GraphBuilder here creates a graph if none
		/// exists.
		/// </summary>
		public override Boolean CanChange {
			get {
				try {
					Int32 dummy = GraphBuilder.Volume;
					GraphBuilder.Volume = dummy;
					return true;
				} catch {
					return false;
				}
			}
		}

		/// <summary>
		/// While muted, the getter reports the saved level and the setter only stores it, so
		/// unmuting applies the new value.
		/// </summary>
		public Int32 Level {
			get {
				if (!m_mute) {
					return GraphBuilder.Volume;
				} else {
					return m_savedVolume;
				}
			}
			set {
				if (CanChange && !m_mute) GraphBuilder.Volume = value;
				m_savedVolume = value;
			}
		}

		/// <summary>
		/// Muting saves the graph's current volume and sets it to 0, and unmuting writes the saved
		/// value back. If CanChange is false the flag is left unchanged.
		/// </summary>
		public Boolean Mute {
			get {return m_mute;}
			set {
				if (CanChange) {
					if (!m_mute && value != m_mute) {
						m_savedVolume = GraphBuilder.Volume;
						GraphBuilder.Volume = 0;
					} else if (!value) {
						GraphBuilder.Volume = m_savedVolume;
					}
					m_mute = value;
				}
			}
		}

		public override string VolumeName {
			get {
				return "DirectX Volume";
			}
		}
		#endregion

        /// <summary>
        /// Subscribes to Finished exactly once for each graph it creates.
        /// </summary>
        private GraphBuilder GraphBuilder {
            get {
                if (m_graphBuilder == null) {
                    m_graphBuilder = new GraphBuilder();
                    m_graphBuilder.Finished += new EventHandler(OnGraphBuilderFinished);
                }

                return m_graphBuilder;
            }
        }

        /// <summary>
        /// The handler is removed before stopping and disposing, so the graph being torn down no
        /// longer calls back into this player. The lock serializes teardown with other callers that
        /// lock this instance.
        /// </summary>
        private void KillGraph() {
            if (m_graphBuilder == null) return;

            lock(this) {
                m_graphBuilder.Finished -= new EventHandler(OnGraphBuilderFinished);
                StopGraph();
                m_graphBuilder.Dispose();
                // Clearing the field makes the next GraphBuilder access build a new graph.
                m_graphBuilder = null;
            }
        }

        private void Play() {
			PlayGraph();
        }

        private void PlayFromCurrentPosition() {
			PlayGraphFromCurrentPosition();
        }

		private double Duration {
			get {return GraphBuilder.Duration;}
		}

        private void StopNotification() {
			if (m_progressTimer != null) {
				m_progressTimer.Dispose();
				m_progressTimer = null;
			}
        }

		/// <summary>
		/// Only one timer exists at a time; further calls while it runs are ignored.
		/// </summary>
		private void StartNotification() {
			if (m_progressTimer == null) {
				m_progressTimer = new Calbelia.Timers.Timer();
				m_progressTimer.Tick += new Calbelia.Timers.TimeEventHandler(OnProgressTimerTick);
				m_progressTimer.Start(SkipDelay);
			}
		}

        /// <summary>
        /// Remaining time is the rounded difference, for example a duration of 200.4 and a position
        /// of 120 give 80. Exceptions from subscribers are logged so they do not escape the timer
        /// callback.
        /// </summary>
        private void OnProgressTimerTick(object sender, Calbelia.Timers.TimeEventArgs args) {
            // this is a call back timer invoked by windows. 
            Int32 remaining = Convert.ToInt32(Math.Round(Duration - CurrentPosition));
            try {
                RaiseStreaming(this, new StreamingEventArgs(null, null, Convert.ToInt32(Duration), remaining));
            } catch(Exception e) {
                Log.Error(e);
            }
        }

		private void StopGraph() {
			StopNotification();
			m_status = Status.Stopped;
			GraphBuilder.Stop();
		}

		private void PauseGraph() {
			StopNotification();
			m_status = Status.Paused;
			GraphBuilder.Pause();
		}

		private void PlayGraph() {
			m_status = Status.Playing;
			CurrentPosition = 0; // set position to beginning before playing from the beginning
			GraphBuilder.Run();
			StartNotification();
		}

		private void PlayGraphFromCurrentPosition() {
			m_status = Status.Playing;
			GraphBuilder.Run();
			StartNotification();
		}

		/// <summary>
		/// Applies the mute or saved volume to whatever graph is currently rendered, which is why
		/// it follows each RenderFile.
		/// </summary>
		private void RestoreVolume() {
			if (CanChange) {
				if (Mute) {
					GraphBuilder.Volume = 0;
				} else {
					GraphBuilder.Volume = m_savedVolume;
				}
			}
		}

        /// <summary>
        /// KillGraph leaves the status as Stopped through StopGraph, so Finished must be set after
        /// it and before listeners are raised.
        /// </summary>
        private void OnGraphBuilderFinished(object sender, EventArgs e) {
            KillGraph();

            m_status = Status.Finished;
            RaiseFinished(this, null);
        }
	}
}
