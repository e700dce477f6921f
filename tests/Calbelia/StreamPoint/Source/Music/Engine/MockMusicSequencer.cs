/*
 * Implements IMusicSequencer for tests and has no sequencing logic of its own. Every interface
 * method first runs an optional callback that a test assigns through a set-only CallBack property.
 * It then passes an ExecutionStep to AddExecutionStep from the AbstractMock base; the step holds
 * the member's name, its arguments and any return value. Property getters add a step that carries
 * the stored value. Setters only store the value, except the CurrentPlayerPosition setter, which
 * also adds a step. The Raise methods let a test fire each interface event on demand, and they add
 * no steps.
 */
using System;
using Calbelia.Testing;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{

	public class MockMusicSequencer : AbstractMock, IMusicSequencer
	{
		/// <summary>
		/// Each delegate type matches the signature of one mocked member and is named after that
		/// member plus its parameter type. This gives overloads such as MoveTo(IMusicTrack) and
		/// MoveTo(int) their own callback types.
		/// </summary>
		public delegate void AppendIMusicTrackCollectionDelegate(IMusicTrackCollection tracks);
		public delegate void BeginStopDelegate();
		public delegate void ClearDelegate();
		public delegate void DisposeDelegate();
		public delegate void HomeDelegate();
		public delegate void MoveToIMusicTrackDelegate(IMusicTrack track);
		public delegate void MoveToIntDelegate(int position);
		public delegate bool NextDelegate();
		public delegate void PauseDelegate();
		public delegate void PlayDelegate();
		public delegate void PlayIRadioDelegate(IRadio radio);
		public delegate bool PreviousDelegate();
		public delegate void RelaunchCurrentPlayerDelegate();
		public delegate void ResetStreamingStateDelegate();
		public delegate bool SeekBackwardDelegate();
		public delegate bool SeekForwardDelegate();
		public delegate void ShuffleBoolDelegate(bool maximizeArtistVariety);
		public delegate void StopDelegate();
		public delegate string ApplicationNameForIMusicTrackDelegate(IMusicTrack track);
		public delegate bool ApplicationWillChangeForIMusicTrackDelegate(IMusicTrack track);
		public delegate string ApplicationNameForIRadioDelegate(IRadio radio);
		public delegate bool ApplicationWillChangeForIRadioDelegate(IRadio radio);

		/// <summary>
		/// Every callback starts null. With a null callback, a member only adds its step, and it
		/// returns false or null if it has a return value.
		/// </summary>
		private DisposeDelegate disposeCallBack_ = null;
		private ClearDelegate clearCallBack_ = null;
		private AppendIMusicTrackCollectionDelegate appendIMusicTrackCollectionCallBack_ = null;
		private ShuffleBoolDelegate shuffleBoolCallBack_ = null;
		private HomeDelegate homeCallBack_ = null;
		private NextDelegate nextCallBack_ = null;
		private PreviousDelegate previousCallBack_ = null;
		private MoveToIMusicTrackDelegate moveToIMusicTrackCallBack_ = null;
		private MoveToIntDelegate moveToIntCallBack_ = null;
		private ResetStreamingStateDelegate resetStreamingStateCallBack_ = null;
		private PlayDelegate playCallBack_ = null;
		private PlayIRadioDelegate playIRadioCallBack_ = null;
		private PauseDelegate pauseCallBack_ = null;
		private StopDelegate stopCallBack_ = null;
		private BeginStopDelegate beginStopCallBack_ = null;
		private SeekForwardDelegate seekForwardCallBack_ = null;
		private SeekBackwardDelegate seekBackwardCallBack_ = null;
		private RelaunchCurrentPlayerDelegate relaunchCurrentPlayerCallBack_ = null;
		private ApplicationNameForIMusicTrackDelegate applicationNameForIMusicTrackCallBack_ = null;
		private ApplicationWillChangeForIMusicTrackDelegate applicationWillChangeForIMusicTrackCallBack_ = null;
		private ApplicationNameForIRadioDelegate applicationNameForIRadioCallBack_ = null;
		private ApplicationWillChangeForIRadioDelegate applicationWillChangeForIRadioCallBack_ = null;

		public MockMusicSequencer() : base()
		{
		}

		#region IMusicSequencer Members
		/// <summary>
		/// Assigning a callback replaces any earlier one rather than combining with it, and
		/// assigning null turns it off. There is no getter, so a test cannot read back what it set.
		/// </summary>
		public DisposeDelegate DisposeCallBack {set {disposeCallBack_ = value;}}
		public void Dispose()
		{
			if (disposeCallBack_ != null)
			{
				disposeCallBack_();
			}
			// The callback runs before the step is added. If the callback throws, the call leaves
			// no step behind.
			AddExecutionStep(new ExecutionStep("Dispose", new object[0]));
		}
		public ClearDelegate ClearCallBack {set {clearCallBack_ = value;}}
		public void Clear()
		{
			if (clearCallBack_ != null)
			{
				clearCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Clear", new object[0]));
		}
		public AppendIMusicTrackCollectionDelegate AppendIMusicTrackCollectionCallBack {set {appendIMusicTrackCollectionCallBack_ = value;}}
		public void Append(IMusicTrackCollection tracks)
		{
			if (appendIMusicTrackCollectionCallBack_ != null)
			{
				appendIMusicTrackCollectionCallBack_(tracks);
			}
			AddExecutionStep(new ExecutionStep("Append", new object[] { tracks }));
		}
		public ShuffleBoolDelegate ShuffleBoolCallBack {set {shuffleBoolCallBack_ = value;}}
		public void Shuffle(bool maximizeArtistVariety)
		{
			if (shuffleBoolCallBack_ != null)
			{
				shuffleBoolCallBack_(maximizeArtistVariety);
			}
			AddExecutionStep(new ExecutionStep("Shuffle", new object[] { maximizeArtistVariety }));
		}
		public HomeDelegate HomeCallBack {set {homeCallBack_ = value;}}
		public void Home()
		{
			if (homeCallBack_ != null)
			{
				homeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Home", new object[0]));
		}
		public NextDelegate NextCallBack {set {nextCallBack_ = value;}}
		public bool Next()
		{
			// Without a callback, Next returns false. The result is also stored in the step, so
			// the step shows what the caller received.
			bool returnValue = (nextCallBack_ != null) ? nextCallBack_() : false;
			AddExecutionStep(new ExecutionStep("Next", new object[0], returnValue));
			return returnValue;
		}
		public PreviousDelegate PreviousCallBack {set {previousCallBack_ = value;}}
		public bool Previous()
		{
			bool returnValue = (previousCallBack_ != null) ? previousCallBack_() : false;
			AddExecutionStep(new ExecutionStep("Previous", new object[0], returnValue));
			return returnValue;
		}
		public MoveToIMusicTrackDelegate MoveToIMusicTrackCallBack {set {moveToIMusicTrackCallBack_ = value;}}
		public void MoveTo(IMusicTrack track)
		{
			if (moveToIMusicTrackCallBack_ != null)
			{
				moveToIMusicTrackCallBack_(track);
			}
			AddExecutionStep(new ExecutionStep("MoveTo", new object[] { track }));
		}
		public MoveToIntDelegate MoveToIntCallBack {set {moveToIntCallBack_ = value;}}
		public void MoveTo(int position)
		{
			if (moveToIntCallBack_ != null)
			{
				moveToIntCallBack_(position);
			}
			// Both MoveTo overloads record under the same name, "MoveTo". Only the argument, an
			// IMusicTrack or an int, tells their steps apart.
			AddExecutionStep(new ExecutionStep("MoveTo", new object[] { position }));
		}
		public ResetStreamingStateDelegate ResetStreamingStateCallBack {set {resetStreamingStateCallBack_ = value;}}
		public void ResetStreamingState()
		{
			if (resetStreamingStateCallBack_ != null)
			{
				resetStreamingStateCallBack_();
			}
			AddExecutionStep(new ExecutionStep("ResetStreamingState", new object[0]));
		}
		public PlayDelegate PlayCallBack {set {playCallBack_ = value;}}
		public void Play()
		{
			if (playCallBack_ != null)
			{
				playCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Play", new object[0]));
		}
		public PlayIRadioDelegate PlayIRadioCallBack {set {playIRadioCallBack_ = value;}}
		public void Play(IRadio radio)
		{
			if (playIRadioCallBack_ != null)
			{
				playIRadioCallBack_(radio);
			}
			// This overload shares the name "Play" with the parameterless Play. A step for it
			// differs only by holding the radio in its argument array, where the other holds an
			// empty array.
			AddExecutionStep(new ExecutionStep("Play", new object[] { radio }));
		}
		public PauseDelegate PauseCallBack {set {pauseCallBack_ = value;}}
		public void Pause()
		{
			if (pauseCallBack_ != null)
			{
				pauseCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Pause", new object[0]));
		}
		public StopDelegate StopCallBack {set {stopCallBack_ = value;}}
		public void Stop()
		{
			if (stopCallBack_ != null)
			{
				stopCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Stop", new object[0]));
		}
		public BeginStopDelegate BeginStopCallBack {set {beginStopCallBack_ = value;}}
		public void BeginStop()
		{
			if (beginStopCallBack_ != null)
			{
				beginStopCallBack_();
			}
			AddExecutionStep(new ExecutionStep("BeginStop", new object[0]));
		}
		public SeekForwardDelegate SeekForwardCallBack {set {seekForwardCallBack_ = value;}}
		public bool SeekForward()
		{
			bool returnValue = (seekForwardCallBack_ != null) ? seekForwardCallBack_() : false;
			AddExecutionStep(new ExecutionStep("SeekForward", new object[0], returnValue));
			return returnValue;
		}
		public SeekBackwardDelegate SeekBackwardCallBack {set {seekBackwardCallBack_ = value;}}
		public bool SeekBackward()
		{
			bool returnValue = (seekBackwardCallBack_ != null) ? seekBackwardCallBack_() : false;
			AddExecutionStep(new ExecutionStep("SeekBackward", new object[0], returnValue));
			return returnValue;
		}
		public RelaunchCurrentPlayerDelegate RelaunchCurrentPlayerCallBack {set {relaunchCurrentPlayerCallBack_ = value;}}
		public void RelaunchCurrentPlayer()
		{
			if (relaunchCurrentPlayerCallBack_ != null)
			{
				relaunchCurrentPlayerCallBack_();
			}
			AddExecutionStep(new ExecutionStep("RelaunchCurrentPlayer", new object[0]));
		}
		public ApplicationNameForIMusicTrackDelegate ApplicationNameForIMusicTrackCallBack {set {applicationNameForIMusicTrackCallBack_ = value;}}
		public string ApplicationNameFor(IMusicTrack track)
		{
			// Without a callback, this returns null, and the step records that null as the result.
			string returnValue = (applicationNameForIMusicTrackCallBack_ != null) ? applicationNameForIMusicTrackCallBack_(track) : null;
			AddExecutionStep(new ExecutionStep("ApplicationNameFor", new object[] { track }, returnValue));
			return returnValue;
		}
		public ApplicationWillChangeForIMusicTrackDelegate ApplicationWillChangeForIMusicTrackCallBack {set {applicationWillChangeForIMusicTrackCallBack_ = value;}}
		public bool ApplicationWillChangeFor(IMusicTrack track)
		{
			// With no callback installed, this reports false, meaning no application change.
			bool returnValue = (applicationWillChangeForIMusicTrackCallBack_ != null) ? applicationWillChangeForIMusicTrackCallBack_(track) : false;
			AddExecutionStep(new ExecutionStep("ApplicationWillChangeFor", new object[] { track }, returnValue));
			return returnValue;
		}
		public ApplicationNameForIRadioDelegate ApplicationNameForIRadioCallBack {set {applicationNameForIRadioCallBack_ = value;}}
		public string ApplicationNameFor(IRadio radio)
		{
			string returnValue = (applicationNameForIRadioCallBack_ != null) ? applicationNameForIRadioCallBack_(radio) : null;
			AddExecutionStep(new ExecutionStep("ApplicationNameFor", new object[] { radio }, returnValue));
			return returnValue;
		}
		public ApplicationWillChangeForIRadioDelegate ApplicationWillChangeForIRadioCallBack {set {applicationWillChangeForIRadioCallBack_ = value;}}
		public bool ApplicationWillChangeFor(IRadio radio)
		{
			bool returnValue = (applicationWillChangeForIRadioCallBack_ != null) ? applicationWillChangeForIRadioCallBack_(radio) : false;
			AddExecutionStep(new ExecutionStep("ApplicationWillChangeFor", new object[] { radio }, returnValue));
			return returnValue;
		}

		/// <summary>
		/// The backing fields start at their type defaults (null or 0) until a test assigns them
		/// through the public setters.
		/// </summary>
		private string currentPlayerName_;
		public string CurrentPlayerName
		{
			get
			{
				// Even a plain read adds a step: get_CurrentPlayerName together with the current
				// value. Every read the code under test makes therefore appears among the steps.
				AddExecutionStep(new ExecutionStep("get_CurrentPlayerName", currentPlayerName_));
				return currentPlayerName_;
			}
			set {currentPlayerName_ = value;}
		}

		private int currentPlayerPosition_;
		public int CurrentPlayerPosition
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_CurrentPlayerPosition", currentPlayerPosition_));
				return currentPlayerPosition_;
			}
			set
			{
				// Unlike the other setters, this one adds a step, and it does so before storing
				// the value. For example, setting 3 adds set_CurrentPlayerPosition with arguments
				// {3}, and a later read adds get_CurrentPlayerPosition carrying 3.
				AddExecutionStep(new ExecutionStep("set_CurrentPlayerPosition", new object[] { value }));
				currentPlayerPosition_ = value;
			}
		}

		private Status status_;
		public Status Status
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Status", status_));
				return status_;
			}
			// Setting Status adds no step, so a test can prepare the mock's state without changing
			// the recorded steps.
			set {status_ = value;}
		}

		private IRadio currentRadio_;
		public IRadio CurrentRadio
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_CurrentRadio", currentRadio_));
				return currentRadio_;
			}
			set {currentRadio_ = value;}
		}

		private IRadio lastlyPlayedRadio_;
		public IRadio LastlyPlayedRadio
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_LastlyPlayedRadio", lastlyPlayedRadio_));
				return lastlyPlayedRadio_;
			}
			set {lastlyPlayedRadio_ = value;}
		}

		private IMusicTrack nextTrack_;
		public IMusicTrack NextTrack
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_NextTrack", nextTrack_));
				return nextTrack_;
			}
			set {nextTrack_ = value;}
		}

		private IMusicTrack currentTrack_;
		public IMusicTrack CurrentTrack
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_CurrentTrack", currentTrack_));
				return currentTrack_;
			}
			set {currentTrack_ = value;}
		}

		private int currentPosition_;
		public int CurrentPosition
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_CurrentPosition", currentPosition_));
				return currentPosition_;
			}
			set {currentPosition_ = value;}
		}

		private IMusicTrack lastTrack_;
		public IMusicTrack LastTrack
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_LastTrack", lastTrack_));
				return lastTrack_;
			}
			set {lastTrack_ = value;}
		}

		private int lastPosition_;
		public int LastPosition
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_LastPosition", lastPosition_));
				return lastPosition_;
			}
			set {lastPosition_ = value;}
		}

		private IItemCollection tracks_;
		public IItemCollection Tracks
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Tracks", tracks_));
				return tracks_;
			}
			set {tracks_ = value;}
		}

		private object syncRoot_;
		/// <summary>
		/// The mock never locks on this object itself. It only returns what the test stored, which
		/// is null by default.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_SyncRoot", syncRoot_));
				return syncRoot_;
			}
			set {syncRoot_ = value;}
		}

		public event StreamingEventHandler TrackStreaming;
		public void RaiseTrackStreaming(object sender, StreamingEventArgs e) 
		{
			// Raising with no subscribers does nothing. Otherwise the sender and args the test
			// supplies go to the handlers unchanged, and no step is added.
			if (TrackStreaming != null) 
			{
				TrackStreaming(sender, e);
			}
		}
		public event TrackEventHandler TrackPlayingError;
		public void RaiseTrackPlayingError(object sender, TrackEventArgs e) 
		{
			if (TrackPlayingError != null) 
			{
				TrackPlayingError(sender, e);
			}
		}
		public event EventHandler TrackFinished;
		public void RaiseTrackFinished(object sender, EventArgs e) 
		{
			if (TrackFinished != null) 
			{
				TrackFinished(sender, e);
			}
		}
		public event StreamingEventHandler RadioStreaming;
		public void RaiseRadioStreaming(object sender, StreamingEventArgs e) 
		{
			if (RadioStreaming != null) 
			{
				RadioStreaming(sender, e);
			}
		}
		/// <summary>
		/// The RadioEventArgs are created by the test, so a handler sees exactly the radio the test
		/// chose.
		/// </summary>
		public event RadioEventHandler RadioPlayingError;
		public void RaiseRadioPlayingError(object sender, RadioEventArgs e) 
		{
			if (RadioPlayingError != null) 
			{
				RadioPlayingError(sender, e);
			}
		}
		public event EventHandler AudioSinkChanged;
		public void RaiseAudioSinkChanged(object sender, EventArgs e) 
		{
			if (AudioSinkChanged != null) 
			{
				AudioSinkChanged(sender, e);
			}
		}
		public event EventHandler Closed;
		/// <summary>
		/// Closed works the same way as the other events: it is fired only when a test calls this
		/// method, never by any mocked member.
		/// </summary>
		public void RaiseClosed(object sender, EventArgs e) 
		{
			if (Closed != null) 
			{
				Closed(sender, e);
			}
		}
		#endregion
	}
}
