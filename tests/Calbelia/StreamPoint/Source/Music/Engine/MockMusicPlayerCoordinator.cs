/*
 * Provides a scriptable IMusicPlayerCoordinator test double that records what code under test does
 * with it. Each interface method first runs an optional delegate supplied by the test, then
 * records an ExecutionStep through the AddExecutionStep call inherited from AbstractMock. The step
 * carries the member name, any arguments and, for PlayerFor, the value returned. Property reads
 * are recorded the same way, and so are writes to CurrentPosition, while the LastPlayer and
 * CurrentPlayer setters store values without recording. Events are kept in private backing events,
 * and the public Raise methods let a test fire them to drive the code under test.
 */
using System;

using Calbelia.Testing;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    /// <summary>
    /// Each behaviour delegate can only be set, not read back, and starts as null. Assigning null
    /// again returns that member to doing nothing but recording its step.
    /// </summary>
    public class MockMusicPlayerCoordinator : AbstractMock, IMusicPlayerCoordinator
    {
        public delegate void DisposeDelegate();
        /// <summary>
        /// While this is null, Dispose only records its step and releases nothing.
        /// </summary>
        private DisposeDelegate disposeCallBack_ = null;
        public DisposeDelegate DisposeCallBack
        {
            set { disposeCallBack_ = value; }
        }
        public void Dispose()
        {
            // The callback runs before the step is added, so if the callback throws, no Dispose
            // step is recorded for that call.
            if (disposeCallBack_ != null) { disposeCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "Dispose"
                        ));
        }

        public delegate void RestoreDefaultPreferredPlayersDelegate();
        private RestoreDefaultPreferredPlayersDelegate restoreDefaultPreferredPlayersCallBack_ = null;
        public RestoreDefaultPreferredPlayersDelegate RestoreDefaultPreferredPlayersCallBack
        {
            set { restoreDefaultPreferredPlayersCallBack_ = value; }
        }
        /// <summary>
        /// This follows the same pattern as Dispose: optional callback first, then a step with no
        /// arguments.
        /// </summary>
        public void RestoreDefaultPreferredPlayers()
        {
            if (restoreDefaultPreferredPlayersCallBack_ != null) { restoreDefaultPreferredPlayersCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "RestoreDefaultPreferredPlayers"
                        ));
        }

        public delegate IMusicPlayer PlayerForIMusicTrackDelegate(IMusicTrack track);
        private PlayerForIMusicTrackDelegate playerForIMusicTrackCallBack_ = null;
        public PlayerForIMusicTrackDelegate PlayerForIMusicTrackCallBack
        {
            set { playerForIMusicTrackCallBack_ = value; }
        }
        public IMusicPlayer PlayerFor(IMusicTrack track)
        {
            // With no callback set, the result is null and that null is what gets recorded. A test
            // that needs a real player must set PlayerForIMusicTrackCallBack first.
            IMusicPlayer rv = playerForIMusicTrackCallBack_ == null ? null : playerForIMusicTrackCallBack_.Invoke(track);
            // This overload and the IRadio overload both record under "PlayerFor". Only the
            // argument in the step tells them apart, so assertions must check the argument's type
            // or identity.
            AddExecutionStep(new ExecutionStep(
                             "PlayerFor",
                             new object[] { track },
                             rv
                        ));
            return rv;
        }

        public delegate IMusicPlayer PlayerForIRadioDelegate(IRadio radio);
        private PlayerForIRadioDelegate playerForIRadioCallBack_ = null;
        public PlayerForIRadioDelegate PlayerForIRadioCallBack
        {
            set { playerForIRadioCallBack_ = value; }
        }
        public IMusicPlayer PlayerFor(IRadio radio)
        {
            // As with the track overload, a missing callback yields null. The radio is passed to
            // the callback unchanged.
            IMusicPlayer rv = playerForIRadioCallBack_ == null ? null : playerForIRadioCallBack_.Invoke(radio);
            AddExecutionStep(new ExecutionStep(
                             "PlayerFor",
                             new object[] { radio },
                             rv
                        ));
            return rv;
        }

        public delegate void PlayIMusicTrackDelegate(IMusicTrack track);
        private PlayIMusicTrackDelegate playIMusicTrackCallBack_ = null;
        public PlayIMusicTrackDelegate PlayIMusicTrackCallBack
        {
            set { playIMusicTrackCallBack_ = value; }
        }
        public void Play(IMusicTrack track)
        {
            // The track is handed to the callback as given, including null. The same object is
            // then stored in the step's argument array.
            if (playIMusicTrackCallBack_ != null) { playIMusicTrackCallBack_.Invoke(track); }
            AddExecutionStep(new ExecutionStep(
                             "Play",
                             new object[] { track }
                        ));
        }

        public delegate void PlayIRadioDelegate(IRadio radio);
        private PlayIRadioDelegate playIRadioCallBack_ = null;
        public PlayIRadioDelegate PlayIRadioCallBack
        {
            set { playIRadioCallBack_ = value; }
        }
        public void Play(IRadio radio)
        {
            if (playIRadioCallBack_ != null) { playIRadioCallBack_.Invoke(radio); }
            // This step shares the name "Play" with the track overload, so verification has to
            // look at the argument to know which overload ran.
            AddExecutionStep(new ExecutionStep(
                             "Play",
                             new object[] { radio }
                        ));
        }

        public delegate void PauseDelegate();
        private PauseDelegate pauseCallBack_ = null;
        public PauseDelegate PauseCallBack
        {
            set { pauseCallBack_ = value; }
        }
        public void Pause()
        {
            if (pauseCallBack_ != null) { pauseCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "Pause"
                        ));
        }

        public delegate void StopDelegate();
        private StopDelegate stopCallBack_ = null;
        public StopDelegate StopCallBack
        {
            set { stopCallBack_ = value; }
        }
        /// <summary>
        /// Stop and BeginStop are recorded as separate step names. A test expecting one will not
        /// match a call to the other.
        /// </summary>
        public void Stop()
        {
            if (stopCallBack_ != null) { stopCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "Stop"
                        ));
        }

        public delegate void BeginStopDelegate();
        private BeginStopDelegate beginStopCallBack_ = null;
        public BeginStopDelegate BeginStopCallBack
        {
            set { beginStopCallBack_ = value; }
        }
        public void BeginStop()
        {
            if (beginStopCallBack_ != null) { beginStopCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "BeginStop"
                        ));
        }

        public delegate void SeekForwardDelegate();
        private SeekForwardDelegate seekForwardCallBack_ = null;
        public SeekForwardDelegate SeekForwardCallBack
        {
            set { seekForwardCallBack_ = value; }
        }
        public void SeekForward()
        {
            // SeekForward and SeekBackward take no amount. The mock records only that the call
            // happened.
            if (seekForwardCallBack_ != null) { seekForwardCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "SeekForward"
                        ));
        }

        public delegate void SeekBackwardDelegate();
        private SeekBackwardDelegate seekBackwardCallBack_ = null;
        public SeekBackwardDelegate SeekBackwardCallBack
        {
            set { seekBackwardCallBack_ = value; }
        }
        public void SeekBackward()
        {
            if (seekBackwardCallBack_ != null) { seekBackwardCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "SeekBackward"
                        ));
        }

        public delegate void ShutdownPlayersDelegate();
        private ShutdownPlayersDelegate shutdownPlayersCallBack_ = null;
        public ShutdownPlayersDelegate ShutdownPlayersCallBack
        {
            set { shutdownPlayersCallBack_ = value; }
        }
        public void ShutdownPlayers()
        {
            // The callback lets a test simulate side effects of shutting players down, for example
            // raising Closed through RaiseClosed.
            if (shutdownPlayersCallBack_ != null) { shutdownPlayersCallBack_.Invoke(); }
            AddExecutionStep(new ExecutionStep(
                             "ShutdownPlayers"
                        ));
        }

        /// <summary>
        /// This starts at 0 and changes only through the setter, so a read before any write records
        /// and returns 0.
        /// </summary>
        private int currentPosition_ = default(int);
        public int CurrentPosition
        {
            // CurrentPosition is the only property whose setter records a step. The step is added
            // before the field is updated, with the new value as its argument.
            set { AddExecutionStep(new ExecutionStep(
                                   "set_CurrentPosition",
                                   new object[] { value }
                              ));
                  currentPosition_ = value;
            }
            // The step is built from the stored value, which is the same value this getter then
            // returns.
            get { AddExecutionStep(new ExecutionStep(
                                   "get_CurrentPosition",
                                   currentPosition_
                              ));
                return currentPosition_;
            }
        }

        private IMusicPlayer lastPlayer_ = default(IMusicPlayer);
        public IMusicPlayer LastPlayer
        {
            get
            {
                // Reading LastPlayer records a step, so every read by the code under test shows up
                // in the recorded sequence.
                AddExecutionStep(new ExecutionStep(
                                 "get_LastPlayer",
                                 lastPlayer_
                            ));
                return lastPlayer_;
            }
            set
            {
                // The setter stores silently, so a test can preload LastPlayer without adding
                // steps that later assertions would have to account for.
                lastPlayer_ = value;
            }
        }

        private IMusicPlayer currentPlayer_ = default(IMusicPlayer);
        public IMusicPlayer CurrentPlayer
        {
            get
            {
                AddExecutionStep(new ExecutionStep(
                                 "get_CurrentPlayer",
                                 currentPlayer_
                            ));
                return currentPlayer_;
            }
            set
            {
                // This also stores without recording, like LastPlayer, so setting CurrentPlayer is
                // arrangement rather than observed behaviour.
                currentPlayer_ = value;
            }
        }

        /// <summary>
        /// A private event serves as the handler store behind the public event. That lets the Raise
        /// method below invoke it, which the public event's custom accessors would not allow.
        /// </summary>
        private event StreamingEventHandler streaming_;
        public event StreamingEventHandler Streaming
        {
            // Synchronized makes each accessor lock on this instance, so handlers added or removed
            // from different threads are combined one at a time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { streaming_ += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { streaming_ -= value; }
        }
        /// <summary>
        /// Raising an event adds no execution step and does nothing when there are no subscribers.
        /// Sender and arguments reach handlers exactly as the test passes them.
        /// </summary>
        public void RaiseStreaming(object sender, StreamingEventArgs e)
        {
            if (streaming_ != null) { streaming_(sender, e); }
        }

        private event EventHandler finished_;
        public event EventHandler Finished
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { finished_ += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { finished_ -= value; }
        }
        /// <summary>
        /// A test can call this to make the code under test react as if playback had ended.
        /// </summary>
        public void RaiseFinished(object sender, EventArgs e)
        {
            if (finished_ != null) { finished_(sender, e); }
        }

        private event ErrorEventHandler mediaError_;
        public event ErrorEventHandler MediaError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mediaError_ += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mediaError_ -= value; }
        }
        /// <summary>
        /// The ErrorEventArgs is forwarded untouched, so the test controls what error details the
        /// subscriber sees.
        /// </summary>
        public void RaiseMediaError(object sender, ErrorEventArgs e)
        {
            if (mediaError_ != null) { mediaError_(sender, e); }
        }

        private event EventHandler audioSinkChanged_;
        public event EventHandler AudioSinkChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { audioSinkChanged_ += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { audioSinkChanged_ -= value; }
        }
        /// <summary>
        /// AudioSinkChanged uses plain EventArgs, so handlers receive only the sender the test
        /// supplies.
        /// </summary>
        public void RaiseAudioSinkChanged(object sender, EventArgs e)
        {
            if (audioSinkChanged_ != null) { audioSinkChanged_(sender, e); }
        }

        private event EventHandler closed_;
        public event EventHandler Closed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { closed_ += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { closed_ -= value; }
        }
        /// <summary>
        /// Closed is raised only when a test calls this. Dispose and ShutdownPlayers do not fire it
        /// unless their callbacks do.
        /// </summary>
        public void RaiseClosed(object sender, EventArgs e)
        {
            if (closed_ != null) { closed_(sender, e); }
        }
    }
}
