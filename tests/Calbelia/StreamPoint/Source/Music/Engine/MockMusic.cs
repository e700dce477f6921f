/*
 * Stands in for IMusic in tests: it records the calls made to it and lets a test inject behaviour
 * and fire events by hand. Each interface method first runs an optional callback, supplied through
 * a write-only ...CallBack property, and then records an ExecutionStep named after the method with
 * its arguments or result. Property getters record a "get_" step with the value returned. Setters
 * store silently, except ShuffleMaximizeArtistVariety, which records both ways. Events use
 * synchronized add and remove accessors, and public Raise... methods invoke subscribers directly
 * with a sender and arguments chosen by the test.
 */
#region Using Directives 
 
using System; 
using System.Runtime.CompilerServices;
 
using Calbelia.Testing;  
using Calbelia.StreamPoint.Source.Core;  
using Calbelia.StreamPoint.Source.Music.Applications.Core;  
using Calbelia.StreamPoint.Source.Music.Core;  
#endregion  
 
namespace Calbelia.StreamPoint.Source.Music.Engine 
{ 
	/// <summary> 
	/// Mock implementation of the IMusic interface.
	/// </summary> 
	public class MockMusic : AbstractMock, Calbelia.StreamPoint.Source.Music.Engine.IMusic 
	{  
        # region Lifecycle

		/// <summary> 
		/// Default constructor 
		/// </summary> 
		public MockMusic():base()  
		{ 
		}   
		#endregion Lifecycle  
		#region Dispose 

        /// <summary>
        /// The hook for Dispose takes no arguments. The same trio of delegate type, private field
        /// defaulting to null and write-only setter repeats for each method below.
        /// </summary>
        public delegate void DisposeDelegate ( );

        DisposeDelegate disposeCallBack_ = null;

        public DisposeDelegate DisposeCallBack
        {
            set
            {
                // Assignment replaces any earlier callback instead of combining with it, and
                // assigning null switches the hook off again.
                disposeCallBack_ = value;
            }
        }

        public void Dispose()
        {

            // The callback runs before the step is recorded. A callback that throws therefore
            // leaves no "Dispose" step, and a callback that inspects the recorded steps does not
            // yet see this call.
            if ( disposeCallBack_ != null )
            {
                disposeCallBack_();
            }

            // The step is recorded whether or not a callback is set, so a test can check that
            // Dispose happened without configuring anything.
            AddExecutionStep( new ExecutionStep( "Dispose") );
        }

        #endregion Dispose  

		#region Initialize 

        public delegate void InitializeDelegate ( );

        InitializeDelegate initializeCallBack_ = null;

        /// <summary>
        /// The property has no getter, so a test cannot read back which callback is installed.
        /// </summary>
        public InitializeDelegate InitializeCallBack
        {
            set
            {
                initializeCallBack_ = value;
            }
        }

        public void Initialize()
        {

            // Same order as Dispose: the callback runs first, then the "Initialize" step is
            // recorded.
            if ( initializeCallBack_ != null )
            {
                initializeCallBack_();
            }

            AddExecutionStep( new ExecutionStep( "Initialize") );
        }

        #endregion Initialize  

 		#region StreamPoint Property
        /// <summary>
        /// Until a test assigns it, the field is null and the getter returns null.
        /// </summary>
        Calbelia.StreamPoint.Base.StateCollection states_;
        public Calbelia.StreamPoint.Base.StateCollection States
        {
            get
            {
                // The step captures the value at the moment of the read. The setter records
                // nothing, so seeding test data through it leaves the step list unchanged.
                AddExecutionStep( new ExecutionStep( "get_States", states_ ) );

                return states_;
            }
            set
            {
                states_ = value;
            }
        }

        Calbelia.StreamPoint.Base.Actions.ActionItemCollection actions_;
        public Calbelia.StreamPoint.Base.Actions.ActionItemCollection Actions
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Actions", actions_ ) );

                return actions_;
            }
            set
            {
                actions_ = value;
            }
        }

        #endregion  

		#region RegisterDevice 

        /// <summary>
        /// The hook receives the same four arguments RegisterDevice was called with, in the same
        /// order.
        /// </summary>
        public delegate void RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate (
            Calbelia.StreamPoint.Device.Core.IDevice device,
            Calbelia.StreamPoint.Base.ICommandManager commandManager,
            Calbelia.StreamPoint.Base.IPromptProvider promptProvider,
            Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl );

        RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ = null;

        public RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlDelegate RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack
        {
            set
            {
                registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ = value;
            }
        }

        public void RegisterDevice(Calbelia.StreamPoint.Device.Core.IDevice device,
            Calbelia.StreamPoint.Base.ICommandManager commandManager,
            Calbelia.StreamPoint.Base.IPromptProvider promptProvider,
            Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl)
        {

            if ( registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_ != null )
            {
                registerDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack_(device,commandManager,promptProvider,mediaRemoteControl);
            }

            // The four arguments are recorded as one object array in parameter order: device,
            // commandManager, promptProvider, mediaRemoteControl. A null argument becomes a null
            // element rather than being dropped.
            AddExecutionStep( new ExecutionStep( "RegisterDevice", new object[] { device, commandManager, promptProvider, mediaRemoteControl }) );
        }

        #endregion RegisterDevice  

		#region StreamPoint Property
        Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl_;
        public Calbelia.StreamPoint.Base.IMediaRemoteControl MediaRemoteControl
        {
            get
            {
                // Like the other getters, it records the read with the current value, which is
                // null until assigned.
                AddExecutionStep( new ExecutionStep( "get_MediaRemoteControl", mediaRemoteControl_ ) );

                return mediaRemoteControl_;
            }
            set
            {
                mediaRemoteControl_ = value;
            }
        }

        Calbelia.StreamPoint.Base.IPromptProvider promptProvider_;
        public Calbelia.StreamPoint.Base.IPromptProvider PromptProvider
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_PromptProvider", promptProvider_ ) );

                return promptProvider_;
            }
            set
            {
                promptProvider_ = value;
            }
        }

        Calbelia.StreamPoint.Base.ICommandManager commandManager_;
        public Calbelia.StreamPoint.Base.ICommandManager CommandManager
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_CommandManager", commandManager_ ) );

                return commandManager_;
            }
            set
            {
                commandManager_ = value;
            }
        }

        #endregion  

 		#region Source Property
        /// <summary>
        /// Configuration and DataProviders follow the same getter-records, setter-silent rule as
        /// the properties above.
        /// </summary>
        Calbelia.StreamPoint.Source.Core.ISourceConfiguration configuration_;
        public Calbelia.StreamPoint.Source.Core.ISourceConfiguration Configuration
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Configuration", configuration_ ) );

                return configuration_;
            }
            set
            {
                configuration_ = value;
            }
        }

        Calbelia.StreamPoint.Source.Core.IDataProviderCollection dataProviders_;
        public Calbelia.StreamPoint.Source.Core.IDataProviderCollection DataProviders
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_DataProviders", dataProviders_ ) );

                return dataProviders_;
            }
            set
            {
                dataProviders_ = value;
            }
        }

        #endregion  

 		#region Ready Event

        /// <summary>
        /// The private field-like event holds the combined subscriber list that the custom
        /// accessors below maintain.
        /// </summary>
        event EventHandler ready_;

        public event EventHandler Ready
        {
            // MethodImplOptions.Synchronized on an instance accessor locks on the mock instance
            // itself, so concurrent subscribe and unsubscribe calls are serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate combination: adding the same handler twice makes it run twice per
                // raise. Removal takes out only the last matching occurrence.
                ready_ += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ready_ -= value;
            }
        }

        /// <summary>
        /// Lets a test simulate Ready with any sender and arguments. Unlike the interface methods,
        /// it records no execution step.
        /// </summary>
        public void RaiseReady(object sender,EventArgs e)
        {

            // With no subscribers the field is null, so raising does nothing.
            if ( ready_ != null )
            {
                ready_(sender,e);
            }
        }

        #endregion  

		#region AggregateAll 

        public delegate void AggregateAllDelegate ( );

        AggregateAllDelegate aggregateAllCallBack_ = null;

        public AggregateAllDelegate AggregateAllCallBack
        {
            set
            {
                aggregateAllCallBack_ = value;
            }
        }

        public void AggregateAll()
        {

            if ( aggregateAllCallBack_ != null )
            {
                aggregateAllCallBack_();
            }

            // Only the call is recorded; no aggregation event is raised. A test waiting on
            // AggregationStarted or AggregationFinished must call the matching Raise method
            // itself.
            AddExecutionStep( new ExecutionStep( "AggregateAll") );
        }

        #endregion AggregateAll  

		#region Aggregate 

        public delegate void AggregateMusicApplicationIdsDelegate ( Calbelia.StreamPoint.Source.Music.Applications.Core.MusicApplicationIds applicationId );

        AggregateMusicApplicationIdsDelegate aggregateMusicApplicationIdsCallBack_ = null;

        public AggregateMusicApplicationIdsDelegate AggregateMusicApplicationIdsCallBack
        {
            set
            {
                aggregateMusicApplicationIdsCallBack_ = value;
            }
        }

        public void Aggregate(Calbelia.StreamPoint.Source.Music.Applications.Core.MusicApplicationIds applicationId)
        {

            // The callback receives the same applicationId the caller passed.
            if ( aggregateMusicApplicationIdsCallBack_ != null )
            {
                aggregateMusicApplicationIdsCallBack_(applicationId);
            }

            // applicationId is recorded as the step's single value.
            AddExecutionStep( new ExecutionStep( "Aggregate", applicationId) );
        }

        #endregion Aggregate  

		#region CancelAggregation 

        public delegate void CancelAggregationDelegate ( );

        CancelAggregationDelegate cancelAggregationCallBack_ = null;

        public CancelAggregationDelegate CancelAggregationCallBack
        {
            set
            {
                cancelAggregationCallBack_ = value;
            }
        }

        public void CancelAggregation()
        {

            if ( cancelAggregationCallBack_ != null )
            {
                cancelAggregationCallBack_();
            }

            // Canceling does not raise AggregationCanceled; a test triggers that through
            // RaiseAggregationCanceled.
            AddExecutionStep( new ExecutionStep( "CancelAggregation") );
        }

        #endregion CancelAggregation  

		#region RestoreDefaultPreferredPlayers 

        public delegate void RestoreDefaultPreferredPlayersDelegate ( );

        RestoreDefaultPreferredPlayersDelegate restoreDefaultPreferredPlayersCallBack_ = null;

        public RestoreDefaultPreferredPlayersDelegate RestoreDefaultPreferredPlayersCallBack
        {
            set
            {
                restoreDefaultPreferredPlayersCallBack_ = value;
            }
        }

        public void RestoreDefaultPreferredPlayers()
        {

            if ( restoreDefaultPreferredPlayersCallBack_ != null )
            {
                restoreDefaultPreferredPlayersCallBack_();
            }

            AddExecutionStep( new ExecutionStep( "RestoreDefaultPreferredPlayers") );
        }

        #endregion RestoreDefaultPreferredPlayers  

		#region CreateNewSoundTester 

        /// <summary>
        /// This is the only hook that returns a value, and what it returns becomes the result of
        /// CreateNewSoundTester.
        /// </summary>
        public delegate ISoundTester CreateNewSoundTesterDelegate ( );

        CreateNewSoundTesterDelegate createNewSoundTesterCallBack_ = null;

        public CreateNewSoundTesterDelegate CreateNewSoundTesterCallBack
        {
            set
            {
                createNewSoundTesterCallBack_ = value;
            }
        }

        public Calbelia.StreamPoint.Source.Music.Engine.ISoundTester  CreateNewSoundTester()
        {
            // Without a callback the method returns null, and that null is also what the step
            // records.
            ISoundTester returnValue = createNewSoundTesterCallBack_ == null ? null : createNewSoundTesterCallBack_();

            AddExecutionStep( new ExecutionStep( "CreateNewSoundTester", returnValue ) );

            return returnValue;
        }

        #endregion CreateNewSoundTester  

		#region ShuffleMaximizeArtistVariety 
        /// <summary>
        /// The field starts at false, the default for bool.
        /// </summary>
        bool shuffleMaximizeArtistVariety_;

        public bool ShuffleMaximizeArtistVariety
        {
            set
            {
                // Unlike the other setters, this one records a "set_" step before storing the
                // value. It does not raise ShuffleMaximizeArtistVarietyChanged.
                AddExecutionStep( new ExecutionStep( "set_ShuffleMaximizeArtistVariety",  value) );

                shuffleMaximizeArtistVariety_ = value;
            }
            get
            {
                // The getter records the stored value, false until the first set.
                AddExecutionStep( new ExecutionStep( "get_ShuffleMaximizeArtistVariety", shuffleMaximizeArtistVariety_ ) );

                return shuffleMaximizeArtistVariety_;
            }
        }

        #endregion ShuffleMaximizeArtistVariety  

		#region Applications Property
        /// <summary>
        /// AvailableApplications and Applications are separate fields. Setting one leaves the other
        /// untouched, and both are null until assigned.
        /// </summary>
        Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplicationCollection availableApplications_;
        public Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplicationCollection AvailableApplications
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_AvailableApplications", availableApplications_ ) );

                return availableApplications_;
            }
            set
            {
                availableApplications_ = value;
            }
        }

        Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplicationCollection applications_;
        public Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplicationCollection Applications
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Applications", applications_ ) );

                return applications_;
            }
            set
            {
                applications_ = value;
            }
        }

        #endregion  

		#region Repository Property
        /// <summary>
        /// Repository is null until a test assigns it, so code that calls methods on the returned
        /// repository needs one set first.
        /// </summary>
        Calbelia.StreamPoint.Source.Music.Core.IMusicRepository repository_;
        public Calbelia.StreamPoint.Source.Music.Core.IMusicRepository Repository
        {
            get
            {
                AddExecutionStep( new ExecutionStep( "get_Repository", repository_ ) );

                return repository_;
            }
            set
            {
                repository_ = value;
            }
        }

        #endregion  

 		#region AggregationAdded Event

        /// <summary>
        /// The four aggregation events share AggregationEventHandler and follow the Ready pattern.
        /// None of them is raised by AggregateAll, Aggregate or CancelAggregation.
        /// </summary>
        event AggregationEventHandler aggregationAdded_;

        public event AggregationEventHandler AggregationAdded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                aggregationAdded_ += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                aggregationAdded_ -= value;
            }
        }

        /// <summary>
        /// e is passed through unchanged, so every subscriber sees the same AggregationEventArgs
        /// instance.
        /// </summary>
        public void RaiseAggregationAdded(object sender,AggregationEventArgs e)
        {

            if ( aggregationAdded_ != null )
            {
                aggregationAdded_(sender,e);
            }
        }

        #endregion  

 		#region AggregationStarted Event

        event AggregationEventHandler aggregationStarted_;

        public event AggregationEventHandler AggregationStarted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                aggregationStarted_ += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                aggregationStarted_ -= value;
            }
        }

        /// <summary>
        /// Subscribers run in the order they were added, on the calling thread, before this method
        /// returns.
        /// </summary>
        public void RaiseAggregationStarted(object sender,AggregationEventArgs e)
        {

            if ( aggregationStarted_ != null )
            {
                aggregationStarted_(sender,e);
            }
        }

        #endregion  

 		#region AggregationCanceled Event

        event AggregationEventHandler aggregationCanceled_;

        public event AggregationEventHandler AggregationCanceled
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                aggregationCanceled_ += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                aggregationCanceled_ -= value;
            }
        }

        public void RaiseAggregationCanceled(object sender,AggregationEventArgs e)
        {

            if ( aggregationCanceled_ != null )
            {
                aggregationCanceled_(sender,e);
            }
        }

        #endregion  

 		#region AggregationFinished Event

        event AggregationEventHandler aggregationFinished_;

        public event AggregationEventHandler AggregationFinished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                aggregationFinished_ += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                aggregationFinished_ -= value;
            }
        }

        /// <summary>
        /// A test that waits for aggregation to end must call this or RaiseAggregationCanceled,
        /// because nothing in the mock fires them.
        /// </summary>
        public void RaiseAggregationFinished(object sender,AggregationEventArgs e)
        {

            if ( aggregationFinished_ != null )
            {
                aggregationFinished_(sender,e);
            }
        }

        #endregion  

 		#region ShuffleMaximizeArtistVarietyChanged Event

        event EventHandler shuffleMaximizeArtistVarietyChanged_;

        public event EventHandler ShuffleMaximizeArtistVarietyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                shuffleMaximizeArtistVarietyChanged_ += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                shuffleMaximizeArtistVarietyChanged_ -= value;
            }
        }

        /// <summary>
        /// Must be called explicitly, since setting ShuffleMaximizeArtistVariety does not trigger
        /// it.
        /// </summary>
        public void RaiseShuffleMaximizeArtistVarietyChanged(object sender,EventArgs e)
        {

            if ( shuffleMaximizeArtistVarietyChanged_ != null )
            {
                shuffleMaximizeArtistVarietyChanged_(sender,e);
            }
        }

        #endregion  

		#region RepositoryChanged Event

        event EventHandler repositoryChanged_;

        public event EventHandler RepositoryChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                repositoryChanged_ += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                repositoryChanged_ -= value;
            }
        }

        /// <summary>
        /// Assigning Repository does not raise this event; a test fires it only through this
        /// method.
        /// </summary>
        public void RaiseRepositoryChanged(object sender,EventArgs e)
        {

            if ( repositoryChanged_ != null )
            {
                repositoryChanged_(sender,e);
            }
        }

        #endregion  

 
	} 
}
