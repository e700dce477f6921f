/*
 * Stands in for ISource in tests by recording how it is used. Each void method first invokes an
 * optional callback, set through a write-only CallBack property, then records an ExecutionStep
 * with the method name and its argument array through AddExecutionStep from AbstractMock. Each
 * property getter records a step named get_ plus the property name, carrying the current backing
 * value, then returns that value. Setters only store and record nothing, so a test can prepare
 * values without adding steps. The Ready event keeps its handlers and calls them only when a test
 * calls RaiseReady.
 */
using System;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Base.Actions;
using Calbelia.StreamPoint.Base;

using Calbelia.Testing;
using System.Resources;
using Calbelia.Diagnostics.Log;

#region Additional namespaces
#endregion

namespace Calbelia.StreamPoint.Source.Core 
{
    /// <summary>
    /// Mock of Class [MockSource]
    /// </summary>
    public class MockSource : AbstractMock, ISource
    {
        #region Member Variables
        /// <summary>
        /// Backing fields for the properties; each stays null until a test sets it, and the getters
        /// return it unchanged, null included.
        /// </summary>
        private StateCollection states_;
        private ActionItemCollection actions_;
        private IMediaRemoteControl mediaRemoteControl_;
        private IPromptProvider promptProvider_;
        private ICommandManager commandManager_;
        private ISourceConfiguration configuration_;
        private IDataProviderCollection dataProviders_;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MockSource"/> class.
        /// </summary>
        public MockSource()
        {
        }
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method Dispose
        /// </summary>
        public delegate void DisposeDelegate();

        /// <summary>
        /// Gets or sets the callback for/to method Dispose.
        /// </summary>
        /// <value>The callBack.</value>
        public DisposeDelegate DisposeCallBack
        {
            // Write-only: a test can replace or clear the callback but cannot read it back; null
            // leaves Dispose just recording the call.
            set { disposeCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of Dispose
        /// </summary>
        public void Dispose()
        {
            // The callback runs before the call is recorded, so if it throws, the exception
            // reaches the caller and no Dispose step is added.
            if (disposeCallBack_ != null)
            {
                disposeCallBack_();
            }
            // Record the call
            string methodName = "Dispose";
            // Dispose has no parameters, so the step gets an empty array rather than null.
            object[] arguments = new object[]
            {
            };
            // Uses the two-argument ExecutionStep form because there is no return value to record.
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        /// <summary>
        /// Null by default, so Dispose only records the call.
        /// </summary>
        private DisposeDelegate disposeCallBack_ = null;
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method Initialize
        /// </summary>
        public delegate void InitializeDelegate();

        /// <summary>
        /// Gets or sets the callback for/to method Initialize.
        /// </summary>
        /// <value>The callBack.</value>
        public InitializeDelegate InitializeCallBack
        {
            // Same contract as DisposeCallBack, applied to Initialize.
            set { initializeCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of Initialize
        /// </summary>
        public void Initialize()
        {
            // The callback runs first, then the Initialize step is recorded; a throwing callback
            // leaves the call unrecorded.
            if (initializeCallBack_ != null)
            {
                initializeCallBack_();
            }
            // Record the call
            string methodName = "Initialize";
            object[] arguments = new object[]
            {
            };
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        private InitializeDelegate initializeCallBack_ = null;
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method ExitStandByMode
        /// </summary>
        public delegate void ExitStandByModeDelegate();

        /// <summary>
        /// Gets or sets the callback for/to method ExitStandByMode.
        /// </summary>
        /// <value>The callBack.</value>
        public ExitStandByModeDelegate ExitStandByModeCallBack
        {
            // Same contract as DisposeCallBack, applied to ExitStandByMode.
            set { exitStandByModeCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of ExitStandByMode
        /// </summary>
        public void ExitStandByMode()
        {
            // The callback runs first, then the call is recorded, in the same order as in Dispose.
            if (exitStandByModeCallBack_ != null)
            {
                exitStandByModeCallBack_();
            }
            // Record the call
            string methodName = "ExitStandByMode";
            object[] arguments = new object[]
            {
            };
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        private ExitStandByModeDelegate exitStandByModeCallBack_ = null;
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method EnterStandByMode
        /// </summary>
        public delegate void EnterStandByModeDelegate();

        /// <summary>
        /// Gets or sets the callback for/to method EnterStandByMode.
        /// </summary>
        /// <value>The callBack.</value>
        public EnterStandByModeDelegate EnterStandByModeCallBack
        {
            // Same contract as DisposeCallBack, applied to EnterStandByMode.
            set { enterStandByModeCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of EnterStandByMode
        /// </summary>
        public void EnterStandByMode()
        {
            // The callback runs first, then the call is recorded; an exception from the callback
            // skips the recording.
            if (enterStandByModeCallBack_ != null)
            {
                enterStandByModeCallBack_();
            }
            // Record the call
            string methodName = "EnterStandByMode";
            object[] arguments = new object[]
            {
            };
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        private EnterStandByModeDelegate enterStandByModeCallBack_ = null;
        #endregion

        #region States
        /// <summary>
        /// States of source
        /// </summary>
        public StateCollection States
        {
            get
            {
                // Every read is recorded, including reads made by the code under test, so the
                // number and order of get_States steps follow how often States is read. The second
                // argument here is the current value itself, where the methods pass an argument
                // array.
                AddExecutionStep(new ExecutionStep(
                                                    "get_States",
                                                    states_));
                return states_;
            }
            set
            {
                // Stores the value without recording, so setting States while preparing a test
                // adds no step.
                states_ = value;
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// Actions of source
        /// </summary>
        public ActionItemCollection Actions
        {
            get
            {
                // Recorded the same way as States, with the current Actions value.
                AddExecutionStep(new ExecutionStep(
                                                    "get_Actions",
                                                    actions_));
                return actions_;
            }
            set
            {
                // Stores the value without adding a step.
                actions_ = value;
            }
        }
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method RegisterDevice
        /// </summary>
        public delegate void RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate(IDevice device, ICommandManager commandManager, IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl);

        /// <summary>
        /// Gets or sets the callback for/to method RegisterDevice.
        /// </summary>
        /// <value>The callBack.</value>
        public RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack
        {
            // Same contract as DisposeCallBack; this callback receives the four RegisterDevice
            // arguments.
            set { registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of RegisterDevice
        /// </summary>
        /// <param name="device">Parameter for RegisterDevice</param>
        /// <param name="commandManager">Parameter for RegisterDevice</param>
        /// <param name="promptProvider">Parameter for RegisterDevice</param>
        /// <param name="mediaRemoteControl">Parameter for RegisterDevice</param>
        public void RegisterDevice(IDevice device, ICommandManager commandManager, IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl)
        {
            // The callback receives the arguments unchanged and in the same order, before the call
            // is recorded.
            if (registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ != null)
            {
                registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_(device, commandManager, promptProvider, mediaRemoteControl);
            }
            // Record the call
            string methodName = "RegisterDevice";
            // Arguments are stored in parameter order, so a test that compares steps must list
            // device, commandManager, promptProvider and mediaRemoteControl in that order; null
            // arguments are stored as null entries.
            object[] arguments = new object[]
            {device, commandManager, promptProvider, mediaRemoteControl};
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        /// <summary>
        /// Null by default, so RegisterDevice only records its arguments.
        /// </summary>
        private RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ = null;
        #endregion

        #region MediaRemoteControl
        /// <summary>
        /// IMediaRemoteControl
        /// </summary>
        public IMediaRemoteControl MediaRemoteControl
        {
            get
            {
                // Recorded as get_MediaRemoteControl with the current value, which stays null
                // until a test sets it.
                AddExecutionStep(new ExecutionStep(
                                                    "get_MediaRemoteControl",
                                                    mediaRemoteControl_));
                return mediaRemoteControl_;
            }
            set
            {
                mediaRemoteControl_ = value;
            }
        }
        #endregion

        #region PromptProvider
        /// <summary>
        /// IPromptProvider
        /// </summary>
        public IPromptProvider PromptProvider
        {
            get
            {
                // Recorded like the other getters, with the current prompt provider.
                AddExecutionStep(new ExecutionStep(
                                                    "get_PromptProvider",
                                                    promptProvider_));
                return promptProvider_;
            }
            set
            {
                promptProvider_ = value;
            }
        }
        #endregion

        #region CommandManager
        /// <summary>
        /// ICommandManager
        /// </summary>
        public ICommandManager CommandManager
        {
            get
            {
                // Recorded like the other getters, with the current command manager.
                AddExecutionStep(new ExecutionStep(
                                                    "get_CommandManager",
                                                    commandManager_));
                return commandManager_;
            }
            set
            {
                commandManager_ = value;
            }
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Configuration of source
        /// </summary>
        public ISourceConfiguration Configuration
        {
            get
            {
                // Recorded like the other getters, with the current configuration.
                AddExecutionStep(new ExecutionStep(
                                                    "get_Configuration",
                                                    configuration_));
                return configuration_;
            }
            set
            {
                configuration_ = value;
            }
        }
        #endregion

        #region DataProviders
        /// <summary>
        /// DataProviders of source
        /// </summary>
        public IDataProviderCollection DataProviders
        {
            get
            {
                // Returns whatever collection a test assigned; the mock creates none itself, so a
                // read before assignment records and returns null.
                AddExecutionStep(new ExecutionStep(
                                                    "get_DataProviders",
                                                    dataProviders_));
                return dataProviders_;
            }
            set
            {
                dataProviders_ = value;
            }
        }
        #endregion
        #region Ready
        /// <summary>
        /// Handler list for Ready; null while nobody is subscribed.
        /// </summary>
        private EventHandler readyEvent;
        /// <summary>
        /// Occurs when the source is ready.
        /// </summary>
        public event EventHandler Ready
        {
            // Synchronized makes add and remove lock on this instance, so concurrent subscriptions
            // do not overwrite each other's combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                readyEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                readyEvent -= value;
            }
        }

        /// <summary>
        /// Raises the Ready event.
        /// </summary>
        /// <param name="sender">The sender passed to the handlers.</param>
        /// <param name="e">The event arguments passed to the handlers.</param>
        public void RaiseReady(object sender, EventArgs e)
        {
            // The null check avoids invoking an event with no handlers. Sender and e are passed
            // through unchanged, so the test chooses what the handlers see; raising Ready records
            // no step.
            if (readyEvent != null)
            {
                readyEvent(sender, e);
            }
        }
        #endregion
    }
}
