/*
 * Stands in for an IEngine in tests, following the same pattern as the sound controller mock. Void
 * methods run an optional callback set through a write-only CallBack property and then record a
 * step; property getters record the value they return, while setters only store it. GetConfigXml
 * returns the callback's result, or null without one, and records that result. RaiseReady lets a
 * test fire Ready on demand. SoundController is a plain stored reference, so a test can hand it a
 * MockSoundController and inspect both records.
 */
using System;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.Testing;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Base.Actions;
namespace Calbelia.StreamPoint.Source.Engine
{
	public class MockSourceEngine : AbstractMock, IEngine
	{
		/// <summary>
		/// States and Actions start null and stay so until a test assigns them; the getters then
		/// return and record null.
		/// </summary>
		private StateCollection states_ = default(StateCollection);
		private ActionItemCollection actions_ = default(ActionItemCollection);
		public delegate void DisposeDelegate();
		private DisposeDelegate disposeCallBack_ = null;
		public delegate void EnterStandByModeDelegate();
		private EnterStandByModeDelegate enterStandByModeCallBack_ = null;
		public delegate void ExitStandByModeDelegate();
		private ExitStandByModeDelegate exitStandByModeCallBack_ = null;
		/// <summary>
		/// The callback type returns the XML node that GetConfigXml passes back to its caller.
		/// </summary>
		public delegate Calbelia.StreamPoint.Xml.XmlVarNode GetConfigXmlDelegate();
		private GetConfigXmlDelegate getConfigXmlCallBack_ = null;
		public delegate void InitializeDelegate();
		private InitializeDelegate initializeCallBack_ = null;
		private IMediaRemoteControl mediaRemoteControl_ = default(IMediaRemoteControl);
		private IPromptProvider promptProvider_ = default(IPromptProvider);
		private ICommandManager commandManager_ = default(ICommandManager);
		/// <summary>
		/// Matches RegisterDevice's four parameters in order, so the callback sees exactly what the
		/// engine was given.
		/// </summary>
		public delegate void RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate(IDevice device,ICommandManager commandManager,IPromptProvider promptProvider,IMediaRemoteControl mediaRemoteControl);
		private RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ = null;
		private ISourceConfiguration configuration_ = default(ISourceConfiguration);
		private IDataProviderCollection dataProviders_ = default(IDataProviderCollection);

		#region IEngine Members

		public DisposeDelegate DisposeCallBack
		{
			set { disposeCallBack_ = value; }
		}
		/// <summary>
		/// A throwing callback stops the method before the Dispose step is recorded.
		/// </summary>
		public void Dispose()
		{
			if (disposeCallBack_ != null)
			{
				disposeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Dispose", new object[] { }));
		}

		public InitializeDelegate InitializeCallBack
		{
			set { initializeCallBack_ = value; }
		}
		/// <summary>
		/// Initialize runs its callback first, so a test can set properties there that the code
		/// under test reads right after the call returns.
		/// </summary>
		public void Initialize()
		{
			if (initializeCallBack_ != null)
			{
				initializeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("Initialize", new object[] { }));
		}

		public ExitStandByModeDelegate ExitStandByModeCallBack
		{
			set { exitStandByModeCallBack_ = value; }
		}
		/// <summary>
		/// ExitStandByMode and EnterStandByMode keep no stand-by flag; only the recorded steps show
		/// which was called and in what order.
		/// </summary>
		public void ExitStandByMode()
		{
			if (exitStandByModeCallBack_ != null)
			{
				exitStandByModeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("ExitStandByMode", new object[] { }));
		}

		public EnterStandByModeDelegate EnterStandByModeCallBack
		{
			set { enterStandByModeCallBack_ = value; }
		}
		public void EnterStandByMode()
		{
			if (enterStandByModeCallBack_ != null)
			{
				enterStandByModeCallBack_();
			}
			AddExecutionStep(new ExecutionStep("EnterStandByMode", new object[] { }));
		}

		public StateCollection States
		{
			set { states_ = value; }
			get
			{
				// The getter records the collection reference it returns, so a step exists even
				// when that reference is null.
				AddExecutionStep(new ExecutionStep("get_States", states_));
				return states_;
			}
		}

		public ActionItemCollection Actions
		{
			set { actions_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_Actions", actions_));
				return actions_;
			}
		}
		public RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack
		{
			set { registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ = value; }
		}
		/// <summary>
		/// All four arguments go into the step in parameter order, so any of them that is null is
		/// recorded as null in its slot.
		/// </summary>
		public void RegisterDevice(IDevice device,ICommandManager commandManager,IPromptProvider promptProvider,IMediaRemoteControl mediaRemoteControl)
		{
			if (registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ != null)
			{
				registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_(device,commandManager,promptProvider,mediaRemoteControl);
			}
			AddExecutionStep(new ExecutionStep("RegisterDevice", new object[] { device,commandManager,promptProvider,mediaRemoteControl }));
		}

		public IMediaRemoteControl MediaRemoteControl
		{
			set { mediaRemoteControl_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_MediaRemoteControl", mediaRemoteControl_));
				return mediaRemoteControl_;
			}
		}

		public IPromptProvider PromptProvider
		{
			set { promptProvider_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_PromptProvider", promptProvider_));
				return promptProvider_;
			}
		}

		public ICommandManager CommandManager
		{
			set { commandManager_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_CommandManager", commandManager_));
				return commandManager_;
			}
		}

		public ISourceConfiguration Configuration
		{
			set { configuration_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_Configuration", configuration_));
				return configuration_;
			}
		}

		public IDataProviderCollection DataProviders
		{
			set { dataProviders_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_DataProviders", dataProviders_));
				return dataProviders_;
			}
		}

		public event EventHandler Ready;
		/// <summary>
		/// Forwards sender and args unchanged to Ready handlers. No step is recorded, and with no
		/// handler attached nothing happens.
		/// </summary>
		public void RaiseReady(object sender, EventArgs e)
		{
			if (Ready != null)
			{
				Ready(sender, e);
			}
		}

		public GetConfigXmlDelegate GetConfigXmlCallBack
		{
			set { getConfigXmlCallBack_ = value; }
		}
		public Calbelia.StreamPoint.Xml.XmlVarNode GetConfigXml()
		{
			// Example: with no callback this yields null and records a GetConfigXml step whose
			// return value is null. With a callback returning a node, that same node is recorded
			// and returned.
			Calbelia.StreamPoint.Xml.XmlVarNode returnValue = getConfigXmlCallBack_ == null ? null : getConfigXmlCallBack_();
			AddExecutionStep(new ExecutionStep("GetConfigXml", new object[] { }, returnValue));
			return returnValue;
		}

		private ISoundController soundController_ = default(ISoundController);
		/// <summary>
		/// Setting this adds no step, so wiring the mock controller in does not show in the
		/// engine's record; reading it does.
		/// </summary>
		public ISoundController SoundController
		{
			set { soundController_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_SoundController", soundController_));
				return soundController_;
			}
		}

		#endregion
	}
}
