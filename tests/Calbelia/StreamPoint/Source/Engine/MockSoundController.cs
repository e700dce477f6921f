/*
 * Stands in for an ISoundController in tests by recording most interface calls as execution steps
 * through AddExecutionStep from AbstractMock. Most methods first run an optional callback that a
 * test assigns through a write-only CallBack property, then record their name and arguments; with
 * no callback assigned they only record. Properties keep values in private fields: every getter
 * records the value it returns, while only LocalPcPlaybackEnabled, Mute and GlobalVolumeLevel
 * record their writes. The two Raise methods let a test fire AudioOutputChanged and
 * AudioOutputsRefreshed on whatever the code under test subscribed.
 */
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.Testing;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Engine.DataProviders;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class MockSoundController : AbstractMock, ISoundController
	{
		/// <summary>
		/// Backs LocalPcPlaybackEnabled and starts false, the default for bool.
		/// </summary>
		private bool localPcPlaybackEnabled_ = default(bool);
		/// <summary>
		/// Each delegate type below matches one interface method's parameters, and its field stays
		/// null until a test assigns the matching CallBack property. A null field makes that method
		/// record its step and do nothing else.
		/// </summary>
		public delegate void AddGatewayIGatewayDelegate(IGateway gateway);
		private AddGatewayIGatewayDelegate addGatewayIGatewayCallBack_ = null;
		public delegate void ConnectGatewayIGatewayDelegate(IGateway gateway);
		private ConnectGatewayIGatewayDelegate connectGatewayIGatewayCallBack_ = null;
		public delegate void DisconnectGatewayIGatewayDelegate(IGateway gateway);
		private DisconnectGatewayIGatewayDelegate disconnectGatewayIGatewayCallBack_ = null;
		public delegate void DisposeDelegate();
		private DisposeDelegate disposeCallBack_ = null;
		public delegate void EnterPCControlModeDelegate();
		private EnterPCControlModeDelegate enterPCControlModeCallBack_ = null;
		public delegate void ExitPCControlModeDelegate();
		private ExitPCControlModeDelegate exitPCControlModeCallBack_ = null;
		public delegate void GlobalVolumeDownDelegate();
		private GlobalVolumeDownDelegate globalVolumeDownCallBack_ = null;
		public delegate void GlobalVolumeUpDelegate();
		private GlobalVolumeUpDelegate globalVolumeUpCallBack_ = null;
		public delegate void InitIStreamPointEngineDelegate();
		private InitIStreamPointEngineDelegate initIStreamPointEngineCallBack_ = null;
		public delegate void NotifyAudioOutputRenamedIAudioOutputDelegate(IAudioOutput audioOutput);
		private NotifyAudioOutputRenamedIAudioOutputDelegate notifyAudioOutputRenamedIAudioOutputCallBack_ = null;
		public delegate void PlayDelegate();
		private PlayDelegate playCallBack_ = null;
		public delegate void RefreshAudioOutputsDelegate();
		private RefreshAudioOutputsDelegate refreshAudioOutputsCallBack_ = null;
		public delegate void RegisterDeviceDelegate(IMediaRemoteControl mediaRemoteControl);
		private RegisterDeviceDelegate registerDeviceCallBack_ = null;
		public delegate void RemoveGatewayIGatewayDelegate(IGateway gateway);
		private RemoveGatewayIGatewayDelegate removeGatewayIGatewayCallBack_ = null;
		public delegate void ResumePlayDelegate();
		private ResumePlayDelegate resumePlayCallBack_ = null;
		/// <summary>
		/// The only callback that returns a value; its bool becomes SetOutput's result.
		/// </summary>
		public delegate bool SetOutputIAudioOutputBoolDelegate(IAudioOutput output, bool enabled);
		private SetOutputIAudioOutputBoolDelegate setOutputIAudioOutputBoolCallBack_ = null;
		public delegate void SetSourceIAudioSourceDelegate(IAudioSource source);
		private SetSourceIAudioSourceDelegate setSourceIAudioSourceCallBack_ = null;
		public delegate void StopDelegate();
		private StopDelegate stopCallBack_ = null;
		public delegate void SuspendPlayDelegate();
		private SuspendPlayDelegate suspendPlayCallBack_ = null;

		#region ISoundController Members

		/// <summary>
		/// Write-only: a test can replace the callback or assign null to go back to recording only,
		/// but cannot read the callback back.
		/// </summary>
		public DisposeDelegate DisposeCallBack
		{
			set { disposeCallBack_ = value; }
		}
		/// <summary>
		/// The callback runs before the step is recorded, so a callback that throws leaves no
		/// Dispose step behind, and the exception reaches the caller.
		/// </summary>
		public void Dispose()
		{
			if (disposeCallBack_ != null)
			{
				disposeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Dispose", new object[] { }));
		}

		public InitIStreamPointEngineDelegate InitIStreamPointEngineCallBack
		{
			set { initIStreamPointEngineCallBack_ = value; }
		}
		/// <summary>
		/// Runs the callback stored through InitIStreamPointEngineCallBack, then records an Init
		/// step with no arguments.
		/// </summary>
		public void Init()
		{
			if (initIStreamPointEngineCallBack_ != null)
			{
				initIStreamPointEngineCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Init", new object[] { }));
		}

		public SetSourceIAudioSourceDelegate SetSourceIAudioSourceCallBack
		{
			set { setSourceIAudioSourceCallBack_ = value; }
		}
		/// <summary>
		/// The source goes to the callback and into the step's argument array as received,
		/// including null.
		/// </summary>
		public void SetSource(IAudioSource source)
		{
			if (setSourceIAudioSourceCallBack_ != null)
			{
				setSourceIAudioSourceCallBack_(source);
			}
			AddExecutionStep(new ExecutionStep("SetSource", new object[] { source }));
		}

		public void ResetSource()
		{
		}

		public SetOutputIAudioOutputBoolDelegate SetOutputIAudioOutputBoolCallBack
		{
			set { setOutputIAudioOutputBoolCallBack_ = value; }
		}
		/// <summary>
		/// With no callback the &amp;&amp; stops early and the result is false. With a callback
		/// assigned, the callback decides, so a callback returning true for (output, true) makes
		/// SetOutput return true.
		/// </summary>
		public bool SetOutput(IAudioOutput output, bool enabled)
		{
			bool returnValue = (setOutputIAudioOutputBoolCallBack_ != null) && (setOutputIAudioOutputBoolCallBack_(output, enabled));
			// The result is recorded as the step's return value alongside both arguments, so a
			// test can check what the code under test was told.
			AddExecutionStep(new ExecutionStep("SetOutput", new object[] { output, enabled }, returnValue));
			return returnValue;
		}

		public RefreshAudioOutputsDelegate RefreshAudioOutputsCallBack
		{
			set { refreshAudioOutputsCallBack_ = value; }
		}
		public void RefreshAudioOutputs()
		{
			if (refreshAudioOutputsCallBack_ != null)
			{
				refreshAudioOutputsCallBack_();
			}
			AddExecutionStep(new ExecutionStep("RefreshAudioOutputs", new object[] { }));
		}

		public NotifyAudioOutputRenamedIAudioOutputDelegate NotifyAudioOutputRenamedIAudioOutputCallBack
		{
			set { notifyAudioOutputRenamedIAudioOutputCallBack_ = value; }
		}
		/// <summary>
		/// Passes the renamed output to the callback, then records it as the step's only argument.
		/// </summary>
		public void NotifyAudioOutputRenamed(IAudioOutput audioOutput)
		{
			if (notifyAudioOutputRenamedIAudioOutputCallBack_ != null)
			{
				notifyAudioOutputRenamedIAudioOutputCallBack_(audioOutput);
			}
			AddExecutionStep(new ExecutionStep("NotifyAudioOutputRenamed", new object[] { audioOutput }));
		}

		public AddGatewayIGatewayDelegate AddGatewayIGatewayCallBack
		{
			set { addGatewayIGatewayCallBack_ = value; }
		}
		/// <summary>
		/// AddGateway, RemoveGateway, ConnectGateway and DisconnectGateway each hand the gateway to
		/// their own callback and then record it. Each of the four has a separate callback field,
		/// so assigning one affects no other.
		/// </summary>
		public void AddGateway(IGateway gateway)
		{
			if (addGatewayIGatewayCallBack_ != null)
			{
				addGatewayIGatewayCallBack_(gateway);
			}
			AddExecutionStep(new ExecutionStep("AddGateway", new object[] { gateway }));
		}

		public RemoveGatewayIGatewayDelegate RemoveGatewayIGatewayCallBack
		{
			set { removeGatewayIGatewayCallBack_ = value; }
		}
		public void RemoveGateway(IGateway gateway)
		{
			if (removeGatewayIGatewayCallBack_ != null)
			{
				removeGatewayIGatewayCallBack_(gateway);
			}
			AddExecutionStep(new ExecutionStep("RemoveGateway", new object[] { gateway }));
		}

		public ConnectGatewayIGatewayDelegate ConnectGatewayIGatewayCallBack
		{
			set { connectGatewayIGatewayCallBack_ = value; }
		}
		public void ConnectGateway(IGateway gateway)
		{
			if (connectGatewayIGatewayCallBack_ != null)
			{
				connectGatewayIGatewayCallBack_(gateway);
			}
			AddExecutionStep(new ExecutionStep("ConnectGateway", new object[] { gateway }));
		}

		public DisconnectGatewayIGatewayDelegate DisconnectGatewayIGatewayCallBack
		{
			set { disconnectGatewayIGatewayCallBack_ = value; }
		}
		public void DisconnectGateway(IGateway gateway)
		{
			if (disconnectGatewayIGatewayCallBack_ != null)
			{
				disconnectGatewayIGatewayCallBack_(gateway);
			}
			AddExecutionStep(new ExecutionStep("DisconnectGateway", new object[] { gateway }));
		}

		public EnterPCControlModeDelegate EnterPCControlModeCallBack
		{
			set { enterPCControlModeCallBack_ = value; }
		}
		/// <summary>
		/// EnterPCControlMode and ExitPCControlMode keep no mode state here; only the calls and
		/// their order appear in the record.
		/// </summary>
		public void EnterPCControlMode()
		{
			if (enterPCControlModeCallBack_ != null)
			{
				enterPCControlModeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("EnterPCControlMode", new object[] { }));
		}

		public ExitPCControlModeDelegate ExitPCControlModeCallBack
		{
			set { exitPCControlModeCallBack_ = value; }
		}
		public void ExitPCControlMode()
		{
			if (exitPCControlModeCallBack_ != null)
			{
				exitPCControlModeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("ExitPCControlMode", new object[] { }));
		}

		public GlobalVolumeUpDelegate GlobalVolumeUpCallBack
		{
			set { globalVolumeUpCallBack_ = value; }
		}
		/// <summary>
		/// Volume up and down do not touch GlobalVolumeLevel, so a test that needs the level to
		/// change must do it in the callback.
		/// </summary>
		public void GlobalVolumeUp()
		{
			if (globalVolumeUpCallBack_ != null)
			{
				globalVolumeUpCallBack_();
			}
			AddExecutionStep(new ExecutionStep("GlobalVolumeUp", new object[] { }));
		}

		public GlobalVolumeDownDelegate GlobalVolumeDownCallBack
		{
			set { globalVolumeDownCallBack_ = value; }
		}
		public void GlobalVolumeDown()
		{
			if (globalVolumeDownCallBack_ != null)
			{
				globalVolumeDownCallBack_();
			}
			AddExecutionStep(new ExecutionStep("GlobalVolumeDown", new object[] { }));
		}

		public PlayDelegate PlayCallBack
		{
			set { playCallBack_ = value; }
		}
		/// <summary>
		/// Play, Stop, ResumePlay and SuspendPlay carry no playback state between calls; their
		/// sequence is visible only through the recorded steps.
		/// </summary>
		public void Play()
		{
			if (playCallBack_ != null)
			{
				playCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Play", new object[] { }));
		}

		public StopDelegate StopCallBack
		{
			set { stopCallBack_ = value; }
		}
		public void Stop()
		{
			if (stopCallBack_ != null)
			{
				stopCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Stop", new object[] { }));
		}

		public ResumePlayDelegate ResumePlayCallBack
		{
			set { resumePlayCallBack_ = value; }
		}
		public void ResumePlay()
		{
			if (resumePlayCallBack_ != null)
			{
				resumePlayCallBack_();
			}
			AddExecutionStep(new ExecutionStep("ResumePlay", new object[] { }));
		}

		public SuspendPlayDelegate SuspendPlayCallBack
		{
			set { suspendPlayCallBack_ = value; }
		}
		public void SuspendPlay()
		{
			if (suspendPlayCallBack_ != null)
			{
				suspendPlayCallBack_();
			}
			AddExecutionStep(new ExecutionStep("SuspendPlay", new object[] { }));
		}

		/// <summary>
		/// Both directions record, so a test that reads this property during its checks adds a get
		/// step of its own to the record.
		/// </summary>
		public bool LocalPcPlaybackEnabled
		{
			set
			{
				AddExecutionStep(new ExecutionStep("set_LocalPcPlaybackEnabled", new object[] { value }));
				localPcPlaybackEnabled_ = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_LocalPcPlaybackEnabled", localPcPlaybackEnabled_));
				return localPcPlaybackEnabled_;
			}
		}

		/// <summary>
		/// Separate from any IAudioSink's Mute: changing this field does not reach
		/// CurrentAudioSink.
		/// </summary>
		private bool mute_ = default(bool);
		public bool Mute
		{
			set
			{
				AddExecutionStep(new ExecutionStep("set_Mute", new object[] { value }));
				mute_ = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_Mute", mute_));
				return mute_;
			}
		}

		private IVolume[] allVolumes_ = default(IVolume[]);
		/// <summary>
		/// The getter returns the stored array itself, so elements changed by the code under test
		/// are visible to the test through the same reference.
		/// </summary>
		public IVolume[] AllVolumes
		{
			set { allVolumes_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_AllVolumes", allVolumes_));
				return allVolumes_;
			}
		}

		private IAudioSink currentAudioSink_ = default(IAudioSink);
		public IAudioSink CurrentAudioSink
		{
			set { currentAudioSink_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_CurrentAudioSink", currentAudioSink_));
				return currentAudioSink_;
			}
		}

		private IAudioSource currentSource_ = default(IAudioSource);
		public IAudioSource CurrentSource
		{
			set { currentSource_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_CurrentSource", currentSource_));
				return currentSource_;
			}
		}

		/// <summary>
		/// Starts at 0.0 until a test or the code under test assigns a level.
		/// </summary>
		private double globalVolumeLevel_ = 0.0;
		public double GlobalVolumeLevel
		{
			set
			{
				// This step carries the new value as its argument, recorded before the assignment
				// below runs.
				AddExecutionStep(new ExecutionStep("set_GlobalVolumeLevel", new object[] { value }));
				globalVolumeLevel_ = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_GlobalVolumeLevel", globalVolumeLevel_));
				return globalVolumeLevel_;
			}
		}

		private AudioOutputs audioOutputs_ = default(AudioOutputs);
		public AudioOutputs AudioOutputs
		{
			set { audioOutputs_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_AudioOutputs", audioOutputs_));
				return audioOutputs_;
			}
		}

		public event AudioOutputChangedDelegate AudioOutputChanged;
		/// <summary>
		/// Fires the event synchronously with the given output and flag. Nothing happens when no
		/// handler is attached, and no step is recorded for the raise itself.
		/// </summary>
		public void RaiseAudioOutputChanged(IAudioOutput output, AudioOutputChangeFlag changeFlag)
		{
			if (AudioOutputChanged != null)
			{
				AudioOutputChanged(output, changeFlag);
			}
		}

		public event AudioOutputsRefreshedDelegate AudioOutputsRefreshed;
		/// <summary>
		/// Fires AudioOutputsRefreshed the same way. Calling RefreshAudioOutputs does not raise it,
		/// so a test pairs the two itself when needed.
		/// </summary>
		public void RaiseAudioOutputsRefreshed()
		{
			if (AudioOutputsRefreshed != null)
			{
				AudioOutputsRefreshed();
			}
		}

		public RegisterDeviceDelegate RegisterDeviceCallBack
		{
			set { registerDeviceCallBack_ = value; }
		}
		/// <summary>
		/// Takes only the remote control, unlike the engine's four-argument RegisterDevice in
		/// MockSourceEngine; the step records that single argument.
		/// </summary>
		public void RegisterDevice(IMediaRemoteControl mediaRemoteControl)
		{
			if (registerDeviceCallBack_ != null)
			{
				registerDeviceCallBack_(mediaRemoteControl);
			}
			AddExecutionStep(new ExecutionStep("RegisterDevice", new object[] { mediaRemoteControl }));
		}
		#endregion

	}
}
