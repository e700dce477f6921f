/*
 * Stands in for a music player in tests. Commands such as Launch, Play, Stop and the seeks run an
 * optional test-supplied delegate and then record an execution step. StreamTo and
 * ExitConditionally return the delegate's answer, or false when none is set. Properties are backed
 * by plain fields that no command changes. Most getters record what they return; some setters
 * record a step while others, such as Status or IsRunning, record nothing, which keeps test setup
 * out of the recorded steps. The Streaming, Finished, MediaError and Closed events fire only
 * through the matching Raise methods.
 */
using System;
using System.Collections.Generic;
using Calbelia.Testing;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class MockMusicPlayer : AbstractMock, Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicPlayer
    {
		#region Delegates
        public delegate void DisposeDelegate();
        public delegate void StreamToDefaultDelegate();
        public delegate bool StreamToIMixerDelegate(  IMixer target );
        public delegate void LaunchDelegate();
        public delegate bool ExitConditionallyDelegate();
        public delegate void ExitDelegate();
        public delegate void PlayIMusicTrackDelegate(  IMusicTrack track );
        public delegate void PlayIRadioDelegate(  IRadio radio );
        public delegate void PauseDelegate();
        public delegate void StopDelegate();
        public delegate void BeginStopDelegate();
        public delegate void SeekForwardDelegate();
        public delegate void SeekBackwardDelegate();
		#endregion

		#region Callbacks
        /// <summary>
        /// Each callback starts null; with none set, a void command only records its step and a
        /// bool command answers false.
        /// </summary>
        private DisposeDelegate disposeCallBack_ = null;
        private StreamToDefaultDelegate streamToDefaultCallBack_ = null;
        private StreamToIMixerDelegate streamToIMixerCallBack_ = null;
        private LaunchDelegate launchCallBack_ = null;
        private ExitConditionallyDelegate exitConditionallyCallBack_ = null;
        private ExitDelegate exitCallBack_ = null;
        private PlayIMusicTrackDelegate playIMusicTrackCallBack_ = null;
        private PlayIRadioDelegate playIRadioCallBack_ = null;
        private PauseDelegate pauseCallBack_ = null;
        private StopDelegate stopCallBack_ = null;
        private BeginStopDelegate beginStopCallBack_ = null;
        private SeekForwardDelegate seekForwardCallBack_ = null;
        private SeekBackwardDelegate seekBackwardCallBack_ = null;
        /// <summary>
        /// Write-only; assigning null later restores the default behaviour of the matching command.
        /// </summary>
        public DisposeDelegate DisposeCallBack
        {
            set { disposeCallBack_ = value; }
        }
        public StreamToDefaultDelegate StreamToDefaultCallBack
        {
            set { streamToDefaultCallBack_ = value; }
        }
        public StreamToIMixerDelegate StreamToIMixerCallBack
        {
            set { streamToIMixerCallBack_ = value; }
        }
        public LaunchDelegate LaunchCallBack
        {
            set { launchCallBack_ = value; }
        }
        public ExitConditionallyDelegate ExitConditionallyCallBack
        {
            set { exitConditionallyCallBack_ = value; }
        }
        public ExitDelegate ExitCallBack
        {
            set { exitCallBack_ = value; }
        }
        public PlayIMusicTrackDelegate PlayIMusicTrackCallBack
        {
            set { playIMusicTrackCallBack_ = value; }
        }
        public PlayIRadioDelegate PlayIRadioCallBack
        {
            set { playIRadioCallBack_ = value; }
        }
        public PauseDelegate PauseCallBack
        {
            set { pauseCallBack_ = value; }
        }
        public StopDelegate StopCallBack
        {
            set { stopCallBack_ = value; }
        }
        public BeginStopDelegate BeginStopCallBack
        {
            set { beginStopCallBack_ = value; }
        }
        public SeekForwardDelegate SeekForwardCallBack
        {
            set { seekForwardCallBack_ = value; }
        }
        public SeekBackwardDelegate SeekBackwardCallBack
        {
            set { seekBackwardCallBack_ = value; }
        }
		#endregion

        /// <summary>
        /// CancelRequested records writes but not reads, so polling the flag in a loop adds no
        /// steps while each change is still visible.
        /// </summary>
        private bool cancelRequested_;
		#region Constructors
        public MockMusicPlayer(): base()
        {
        }
		#endregion
        public void Dispose()
        {
            // The callback runs before the step is recorded, so a throwing callback leaves no
            // Dispose step. Dispose resets no field, callback or handler.
            if ( disposeCallBack_ != null )
            {
                disposeCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "Dispose", new object[] {  } ) );
        }
       
        public bool CancelRequested
        {
            set
            {
                AddExecutionStep( new ExecutionStep( "set_CancelRequested", new object[] { value } ) );
                cancelRequested_ = value;
            }
            get { return( cancelRequested_ ); }
        }
        /// <summary>
        /// Setting Parent records nothing, while each read records the current value, which is null
        /// until a test assigns one.
        /// </summary>
        private IMusicApplication parent_;
        public IMusicApplication Parent
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Parent", parent_ ) );
                return( parent_ );
            }
            set { parent_ = value; }
        }
        /// <summary>
        /// Id records both directions: a write then a read gives two steps, set_Id with the value
        /// as argument and get_Id with it as result.
        /// </summary>
        private MusicApplicationIds id_;
        public MusicApplicationIds Id
        {
            set
            {
                AddExecutionStep( new ExecutionStep( "set_Id", new object[] { value } ) );
                id_ = value;
            }
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Id", id_ ) );
                return( id_ );
            }
        }
        /// <summary>
        /// VolumeName, like the other setup-only properties here, records reads but not writes and
        /// starts null.
        /// </summary>
        private string volumeName_;
        public string VolumeName
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_VolumeName", volumeName_ ) );
                return( volumeName_ );
            }
            set { volumeName_ = value; }
        }
        /// <summary>
        /// Mute records both reads and writes, so a toggle written as Mute = !Mute leaves a
        /// get_Mute step followed by a set_Mute step.
        /// </summary>
        private bool mute_;
        public bool Mute
        {
            set
            {
                AddExecutionStep( new ExecutionStep( "set_Mute", new object[] { value } ) );
                mute_ = value;
            }
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Mute", mute_ ) );
                return( mute_ );
            }
        }
        /// <summary>
        /// CanChange is stored only and does not stop Mute or Level from being written.
        /// </summary>
        private bool canChange_;
        public bool CanChange
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_CanChange", canChange_ ) );
                return( canChange_ );
            }
            set { canChange_ = value; }
        }
        /// <summary>
        /// Level is a plain int with no clamping, so any value can be stored, even one above
        /// Maximum or below zero.
        /// </summary>
        private int level_;
        public int Level
        {
            set
            {
                AddExecutionStep( new ExecutionStep( "set_Level", new object[] { value } ) );
                level_ = value;
            }
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Level", level_ ) );
                return( level_ );
            }
        }
        private int maximum_;
        public int Maximum
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Maximum", maximum_ ) );
                return( maximum_ );
            }
            set { maximum_ = value; }
        }
        /// <summary>
        /// StreamToDefault does not touch CurrentAudioSink; a test that needs the sink to change
        /// sets it from the callback.
        /// </summary>
        public void StreamToDefault()
        {
            if ( streamToDefaultCallBack_ != null )
            {
                streamToDefaultCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "StreamToDefault", new object[] {  } ) );
        }
        
        /// <summary>
        /// Returns the callback's answer for the given mixer, or false when no callback is set; the
        /// target is recorded even when it is null.
        /// </summary>
        public bool StreamTo(  IMixer target )
        {
            bool res = streamToIMixerCallBack_ == null ? false : streamToIMixerCallBack_( target );
            AddExecutionStep( new ExecutionStep( "StreamTo", new object[] { target }, res ) );
            return( res );
        }
        private string currentAudioSink_;
        public string CurrentAudioSink
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_CurrentAudioSink", currentAudioSink_ ) );
                return( currentAudioSink_ );
            }
            set { currentAudioSink_ = value; }
        }
        /// <summary>
        /// Launch leaves IsRunning and Status as they were; a LaunchCallBack can update them if the
        /// code under test reads them afterwards.
        /// </summary>
        public void Launch()
        {
            if ( launchCallBack_ != null )
            {
                launchCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "Launch", new object[] {  } ) );
        }
        
        /// <summary>
        /// With no callback the code under test gets false, so a test that needs the player to
        /// agree to exit must supply a callback.
        /// </summary>
        public bool ExitConditionally()
        {
            bool res = exitConditionallyCallBack_ == null ? false : exitConditionallyCallBack_(  );
            AddExecutionStep( new ExecutionStep( "ExitConditionally", new object[] {  }, res ) );
            return( res );
        }
        
        public void Exit()
        {
            if ( exitCallBack_ != null )
            {
                exitCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "Exit", new object[] {  } ) );
        }
        
        /// <summary>
        /// Both Play overloads record a step named Play, so only the argument's type tells a track
        /// from a radio in the recorded steps.
        /// </summary>
        public void Play(  IMusicTrack track )
        {
            if ( playIMusicTrackCallBack_ != null )
            {
                playIMusicTrackCallBack_( track  );
            }
            AddExecutionStep( new ExecutionStep( "Play", new object[] { track } ) );
        }
        
        public void Play(  IRadio radio )
        {
            if ( playIRadioCallBack_ != null )
            {
                playIRadioCallBack_( radio  );
            }
            AddExecutionStep( new ExecutionStep( "Play", new object[] { radio } ) );
        }
        
        /// <summary>
        /// Pause, Stop and BeginStop change no Status or IsRunning value and raise no event.
        /// </summary>
        public void Pause()
        {
            if ( pauseCallBack_ != null )
            {
                pauseCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "Pause", new object[] {  } ) );
        }
        
        public void Stop()
        {
            if ( stopCallBack_ != null )
            {
                stopCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "Stop", new object[] {  } ) );
        }
        
        /// <summary>
        /// BeginStop and Stop are independent; neither calls the other, and each records only its
        /// own step.
        /// </summary>
        public void BeginStop()
        {
            if ( beginStopCallBack_ != null )
            {
                beginStopCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "BeginStop", new object[] {  } ) );
        }
        
        public void SeekForward()
        {
            if ( seekForwardCallBack_ != null )
            {
                seekForwardCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "SeekForward", new object[] {  } ) );
        }
        
        public void SeekBackward()
        {
            if ( seekBackwardCallBack_ != null )
            {
                seekBackwardCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "SeekBackward", new object[] {  } ) );
        }
        /// <summary>
        /// The seeks leave CurrentPosition unchanged. A test that needs the position to move must
        /// set it from a seek callback, and that write then records its own set_CurrentPosition
        /// step.
        /// </summary>
        private int currentPosition_;
        public int CurrentPosition
        {
            set
            {
                AddExecutionStep( new ExecutionStep( "set_CurrentPosition", new object[] { value } ) );
                currentPosition_ = value;
            }
            get
            {
                AddExecutionStep( new ExecutionStep( "get_CurrentPosition", currentPosition_ ) );
                return( currentPosition_ );
            }
        }
        /// <summary>
        /// IsRunning is not changed by Launch or Exit, so a test moves it itself, for example from
        /// LaunchCallBack or ExitCallBack.
        /// </summary>
        private bool isRunning_;
        public bool IsRunning
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_IsRunning", isRunning_ ) );
                return( isRunning_ );
            }
            set { isRunning_ = value; }
        }
        /// <summary>
        /// Status stays at the value the test set, whatever Play, Pause or Stop are called.
        /// </summary>
        private Status status_;
        public Status Status
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Status", status_ ) );
                return( status_ );
            }
            set { status_ = value; }
        }
        /// <summary>
        /// PrivatePlaylistName is stored only; Play does not consult it.
        /// </summary>
        private string privatePlaylistName_;
        public string PrivatePlaylistName
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_PrivatePlaylistName", privatePlaylistName_ ) );
                return( privatePlaylistName_ );
            }
            set { privatePlaylistName_ = value; }
        }
        /// <summary>
        /// OperationTimeout is stored only; no member here waits on it or times out.
        /// </summary>
        private int operationTimeout_;
        public int OperationTimeout
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_OperationTimeout", operationTimeout_ ) );
                return( operationTimeout_ );
            }
            set { operationTimeout_ = value; }
        }
        /// <summary>
        /// Priority records writes as well as reads, while DefaultPriority records reads only;
        /// setting Priority does not change DefaultPriority.
        /// </summary>
        private int priority_;
        public int Priority
        {
            set
            {
                AddExecutionStep( new ExecutionStep( "set_Priority", new object[] { value } ) );
                priority_ = value;
            }
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Priority", priority_ ) );
                return( priority_ );
            }
        }
        private int defaultPriority_;
        public int DefaultPriority
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_DefaultPriority", defaultPriority_ ) );
                return( defaultPriority_ );
            }
            set { defaultPriority_ = value; }
        }
        /// <summary>
        /// UserVisible is stored only and defaults to false until set.
        /// </summary>
        private bool userVisible_;
        public bool UserVisible
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_UserVisible", userVisible_ ) );
                return( userVisible_ );
            }
            set { userVisible_ = value; }
        }

        /// <summary>
        /// Backing delegate for Streaming; it is null when no one is subscribed, since
        /// Delegate.Remove of the last handler yields null.
        /// </summary>
        private StreamingEventHandler streaming_;
        public event StreamingEventHandler Streaming
        {
			// Synchronized accessors lock on the mock instance, which serialises concurrent
			// subscribe and unsubscribe calls.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                streaming_ = (StreamingEventHandler) System.Delegate.Combine( streaming_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                streaming_ = (StreamingEventHandler) System.Delegate.Remove( streaming_, value );
			}
		}
        /// <summary>
        /// Play and StreamTo never raise Streaming, so a test raises it here. Handlers run
        /// synchronously in subscription order on the caller's thread.
        /// </summary>
        public void RaiseStreaming( System.Object sender, StreamingEventArgs e )
        {
            if ( streaming_ != null )
                streaming_( sender, e );
        }

        /// <summary>
        /// Backing delegate for Finished, with the same null-when-empty rule as the other events.
        /// </summary>
        private EventHandler finished_;
        public event System.EventHandler Finished
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                finished_ = (EventHandler) System.Delegate.Combine( finished_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                finished_ = (EventHandler) System.Delegate.Remove( finished_, value );
			}
		}
        /// <summary>
        /// Play does not lead to Finished; the test decides when to report it by calling this, for
        /// example from PlayIMusicTrackCallBack.
        /// </summary>
        public void RaiseFinished( System.Object sender, EventArgs e )
        {
            if ( finished_ != null )
                finished_( sender, e );
        }

        private ErrorEventHandler mediaError_;
        public event ErrorEventHandler MediaError
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                mediaError_ = (ErrorEventHandler) System.Delegate.Combine( mediaError_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                mediaError_ = (ErrorEventHandler) System.Delegate.Remove( mediaError_, value );
			}
		}
        /// <summary>
        /// Simulates a media error. An exception thrown by one handler stops later handlers and
        /// reaches the test that raised it.
        /// </summary>
        public void RaiseMediaError( System.Object sender, ErrorEventArgs e )
        {
            if ( mediaError_ != null )
                mediaError_( sender, e );
        }

        private EventHandler closed_;
        public event System.EventHandler Closed
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                closed_ = (EventHandler) System.Delegate.Combine( closed_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                closed_ = (EventHandler) System.Delegate.Remove( closed_, value );
			}
		}
        /// <summary>
        /// Exit does not raise Closed; to simulate the player closing, call this, for example from
        /// ExitCallBack.
        /// </summary>
        public void RaiseClosed( System.Object sender, EventArgs e )
        {
            if ( closed_ != null )
                closed_( sender, e );
        }
    }
}
