/*
 * Hand-written test double for IStreamPoint that passes an ExecutionStep to AbstractMock's
 * AddExecutionStep on each method call and property read. Each method first runs an optional
 * callback set through a write-only property, then adds a step with the method name, its arguments
 * and any result. With no callback, GetDataProvider returns null. Properties are plain backing
 * fields that the test sets directly, and only their getters add steps. Events keep their handlers
 * in private delegates and fire only when the test calls the matching Raise method.
 */
using System;
using Calbelia.Testing;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Core
{
	public class MockStreamPoint : AbstractMock, IMock, IStreamPoint
	{
		
		/// <summary>
		/// One delegate type per mocked method, matching its parameters and return type, so a test
		/// can plug in behaviour for that method.
		/// </summary>
		public delegate void EnterPCControlModeDelegate();
		public delegate void ExitPCControlModeStringDelegate(string promptResult);
		public delegate IDataProvider GetDataProviderStringDelegate(string className);
		
		/// <summary>
		/// Null by default, and stays null until the test assigns the write-only property below,
		/// which has no getter to read it back.
		/// </summary>
		private GetDataProviderStringDelegate getDataProviderStringCallBack_ = null;
		public GetDataProviderStringDelegate GetDataProviderStringCallBack
		{
			set { getDataProviderStringCallBack_ = value; }
		}
		public IDataProvider GetDataProvider (string className)
		{
			IDataProvider result;
			
			// Without a callback the mock returns null, e.g. GetDataProvider("X") then adds a step
			// with argument "X" and result null.
			result = getDataProviderStringCallBack_ == null ? null : getDataProviderStringCallBack_.Invoke(className);
			
			// The step is added only after the callback returns, so a callback that throws leaves
			// no step for this call.
			AddExecutionStep(new ExecutionStep("GetDataProvider", new object[]{ className }, result));
			
			return result;
		}
		
		private EnterPCControlModeDelegate enterPCControlModeCallBack_ = null;
		public EnterPCControlModeDelegate EnterPCControlModeCallBack
		{
			set { enterPCControlModeCallBack_ = value; }
		}
		public void EnterPCControlMode ()
		{
			// The callback is optional; the step below is added whether or not one is set.
			if (enterPCControlModeCallBack_ != null)
			{
				enterPCControlModeCallBack_.Invoke();
			}

			// There are no arguments, so an empty object array is passed and no result is given.
			AddExecutionStep(new ExecutionStep("EnterPCControlMode", new object[]{  }));
		}
		
		private ExitPCControlModeStringDelegate exitPCControlModeStringCallBack_ = null;
		public ExitPCControlModeStringDelegate ExitPCControlModeStringCallBack
		{
			set { exitPCControlModeStringCallBack_ = value; }
		}
		public void ExitPCControlMode (string promptResult)
		{
			if (exitPCControlModeStringCallBack_ != null)
			{
				exitPCControlModeStringCallBack_.Invoke(promptResult);
			}

			// The prompt result is passed into the step as received, including null.
			AddExecutionStep(new ExecutionStep("ExitPCControlMode", new object[]{ promptResult }));
		}
		
		private bool pCControlModeOn_;
		public bool PCControlModeOn
		{
			// The setter adds no step, so a test can seed the value without adding steps; only
			// reads show up.
			set { pCControlModeOn_ = value; }
			get {
				// Each read adds a step named after the getter with the current value, so reading
				// twice adds two steps.
				AddExecutionStep(new ExecutionStep("get_PCControlModeOn", pCControlModeOn_));
				return pCControlModeOn_;
			}
		}

		private bool shuffleMaximizeArtistVariety_;
		public bool ShuffleMaximizeArtistVariety
		{
			set { shuffleMaximizeArtistVariety_ = value; }
			get {
				AddExecutionStep(new ExecutionStep("get_ShuffleMaximizeArtistVariety", shuffleMaximizeArtistVariety_));
				return shuffleMaximizeArtistVariety_;
			}
		}

		/// <summary>
		/// An unset reference property returns null, and its getter still adds a step carrying that
		/// null.
		/// </summary>
		private IStreamPointEngine streamPointEngine_;
		public IStreamPointEngine StreamPointEngine
		{
			set { streamPointEngine_ = value; }
			get {
				AddExecutionStep(new ExecutionStep("get_StreamPointEngine", streamPointEngine_));
				return streamPointEngine_;
			}
		}

		private Device.Core.DeviceConfiguration mediaRemoteConfiguration_;
		public Device.Core.DeviceConfiguration MediaRemoteConfiguration
		{
			set { mediaRemoteConfiguration_ = value; }
			get {
				AddExecutionStep(new ExecutionStep("get_MediaRemoteConfiguration", mediaRemoteConfiguration_));
				return mediaRemoteConfiguration_;
			}
		}

		private IUpdateCoordinator updateCoordinator_;
		public IUpdateCoordinator UpdateCoordinator
		{
			set { updateCoordinator_ = value; }
			get {
				AddExecutionStep(new ExecutionStep("get_UpdateCoordinator", updateCoordinator_));
				return updateCoordinator_;
			}
		}

		private ISourceCollection sources_;
		public ISourceCollection Sources
		{
			set { sources_ = value; }
			get {
				AddExecutionStep(new ExecutionStep("get_Sources", sources_));
				return sources_;
			}
		}

		private IStreamPointConfiguration configuration_;
		public IStreamPointConfiguration Configuration
		{
			set { configuration_ = value; }
			get {
				AddExecutionStep(new ExecutionStep("get_Configuration", configuration_));
				return configuration_;
			}
		}


		#region event PCControlModeEntered
		/// <summary>
		/// Backing delegate for the event; it is null while no handler is attached.
		/// </summary>
		EventHandler _event_PCControlModeEntered;
		public event EventHandler PCControlModeEntered
		{

			// Synchronized makes add and remove run one at a time under a lock on this instance.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {_event_PCControlModeEntered +=  value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {_event_PCControlModeEntered -=  value;}

		}
		
		/// <summary>
		/// Lets a test fire the event by hand; with no subscribers it does nothing, and raising
		/// adds no execution step.
		/// </summary>
		public void RaisePCControlModeEntered(System.Object sender, System.EventArgs e)
		{
			if (_event_PCControlModeEntered != null) {
				_event_PCControlModeEntered(sender, e);
			}
		}
		#endregion

		#region event PCControlModeExited
		/// <summary>
		/// Same pattern as PCControlModeEntered, but handlers take PromptAnsweredEventArgs.
		/// </summary>
		PromptAnsweredEventHandler _event_PCControlModeExited;
		public event PromptAnsweredEventHandler PCControlModeExited
		{

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {_event_PCControlModeExited +=  value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {_event_PCControlModeExited -=  value;}

		}
		
		/// <summary>
		/// Passes sender and e straight through to the attached handlers.
		/// </summary>
		public void RaisePCControlModeExited(System.Object sender, PromptAnsweredEventArgs e)
		{
			if (_event_PCControlModeExited != null) {
				_event_PCControlModeExited(sender, e);
			}
		}
		#endregion
	}
}
