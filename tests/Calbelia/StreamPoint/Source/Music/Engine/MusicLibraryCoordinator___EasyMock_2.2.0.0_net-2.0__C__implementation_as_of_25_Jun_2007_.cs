/*
 * Stands in for the library coordinator in tests. Each of the five commands runs an optional
 * test-supplied delegate and then records an execution step named after the method, with any
 * argument. The four aggregation events are real multicast events, but the commands never raise
 * them; a test reports progress itself through the Raise methods, in any order it likes. This lets
 * a test script, for example, Started then Finished after AggregateAll, or Canceled after
 * CancelAggregation, while nothing in the mock checks that the sequence makes sense.
 */
using System;
using System.Collections.Generic;
using Calbelia.Testing;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class MockMusicLibraryCoordinator : AbstractMock, IMusicLibraryCoordinator
    {
		#region Delegates
        public delegate void DisposeDelegate();
        public delegate void AggregateAllDelegate();
        public delegate void AggregateAllAutomaticDelegate();
        public delegate void AggregateMusicApplicationIdsDelegate(  MusicApplicationIds applicationId );
        public delegate void CancelAggregationDelegate();
		#endregion

		#region Callbacks
        /// <summary>
        /// Each callback stays null until the test assigns one, and a null callback leaves its
        /// method doing nothing but recording the step.
        /// </summary>
        private DisposeDelegate disposeCallBack_ = null;
        private AggregateAllDelegate aggregateAllCallBack_ = null;
        private AggregateAllAutomaticDelegate aggregateAllAutomaticCallBack_ = null;
        private AggregateMusicApplicationIdsDelegate aggregateMusicApplicationIdsCallBack_ = null;
        private CancelAggregationDelegate cancelAggregationCallBack_ = null;
        /// <summary>
        /// Write-only; assigning null later switches the matching command back to recording only.
        /// </summary>
        public DisposeDelegate DisposeCallBack
        {
            set { disposeCallBack_ = value; }
        }
        public AggregateAllDelegate AggregateAllCallBack
        {
            set { aggregateAllCallBack_ = value; }
        }
        public AggregateAllAutomaticDelegate AggregateAllAutomaticCallBack
        {
            set { aggregateAllAutomaticCallBack_ = value; }
        }
        public AggregateMusicApplicationIdsDelegate AggregateMusicApplicationIdsCallBack
        {
            set { aggregateMusicApplicationIdsCallBack_ = value; }
        }
        public CancelAggregationDelegate CancelAggregationCallBack
        {
            set { cancelAggregationCallBack_ = value; }
        }
		#endregion
		
		#region Constructors
        public MockMusicLibraryCoordinator(): base()
        {
        }
		#endregion
        /// <summary>
        /// Dispose clears no callbacks or handlers, so the mock stays usable and each further call
        /// records another Dispose step.
        /// </summary>
        public void Dispose()
        {
            if ( disposeCallBack_ != null )
            {
                disposeCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "Dispose", new object[] {  } ) );
        }
       
        
        public void AggregateAll()
        {
            // The callback runs before the step is recorded, so any steps it records through this
            // mock come first and a throwing callback leaves none for AggregateAll.
            if ( aggregateAllCallBack_ != null )
            {
                aggregateAllCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "AggregateAll", new object[] {  } ) );
        }
        
        public void AggregateAllAutomatic()
        {
            if ( aggregateAllAutomaticCallBack_ != null )
            {
                aggregateAllAutomaticCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "AggregateAllAutomatic", new object[] {  } ) );
        }
        
        /// <summary>
        /// The application id is recorded as the step's only argument, so a test can check which
        /// application was asked to aggregate.
        /// </summary>
        public void Aggregate( MusicApplicationIds applicationId )
        {
            if ( aggregateMusicApplicationIdsCallBack_ != null )
            {
                aggregateMusicApplicationIdsCallBack_( applicationId  );
            }
            AddExecutionStep( new ExecutionStep( "Aggregate", new object[] { applicationId } ) );
        }
        
        /// <summary>
        /// CancelAggregation raises no event; a test that wants cancellation reported can call
        /// RaiseAggregationCanceled from CancelAggregationCallBack.
        /// </summary>
        public void CancelAggregation()
        {
            if ( cancelAggregationCallBack_ != null )
            {
                cancelAggregationCallBack_(  );
            }
            AddExecutionStep( new ExecutionStep( "CancelAggregation", new object[] {  } ) );
        }

        /// <summary>
        /// Backing delegate for AggregationAdded; it is null while nobody is subscribed, because
        /// Delegate.Remove yields null when the last handler goes.
        /// </summary>
        private AggregationEventHandler aggregationAdded_;
        public event AggregationEventHandler AggregationAdded
        {
			// Synchronized makes each accessor lock on the mock instance, which serialises
			// concurrent subscribe and unsubscribe calls.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                aggregationAdded_ = (AggregationEventHandler) System.Delegate.Combine( aggregationAdded_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                aggregationAdded_ = (AggregationEventHandler) System.Delegate.Remove( aggregationAdded_, value );
			}
		}
        /// <summary>
        /// Simulates the coordinator reporting an added aggregation. Handlers run synchronously in
        /// subscription order, and an exception from one stops the rest and reaches the test.
        /// </summary>
        public void RaiseAggregationAdded( System.Object sender, AggregationEventArgs e )
        {
            if ( aggregationAdded_ != null )
                aggregationAdded_( sender, e );
        }

        /// <summary>
        /// Started, Canceled and Finished follow the same pattern, and since no order is enforced a
        /// test may raise Finished without Started to see how subscribers cope.
        /// </summary>
        private AggregationEventHandler aggregationStarted_;
        public event AggregationEventHandler AggregationStarted
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                aggregationStarted_ = (AggregationEventHandler) System.Delegate.Combine( aggregationStarted_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                aggregationStarted_ = (AggregationEventHandler) System.Delegate.Remove( aggregationStarted_, value );
			}
		}
        /// <summary>
        /// The sender is whatever the test passes, so handlers that compare it with the coordinator
        /// need the mock itself passed in.
        /// </summary>
        public void RaiseAggregationStarted( System.Object sender, AggregationEventArgs e )
        {
            if ( aggregationStarted_ != null )
                aggregationStarted_( sender, e );
        }

        private AggregationEventHandler aggregationCanceled_;
        public event AggregationEventHandler AggregationCanceled
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                aggregationCanceled_ = (AggregationEventHandler) System.Delegate.Combine( aggregationCanceled_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                aggregationCanceled_ = (AggregationEventHandler) System.Delegate.Remove( aggregationCanceled_, value );
			}
		}
        /// <summary>
        /// With no subscribers this does nothing, so raising before any handler is attached is
        /// silently lost.
        /// </summary>
        public void RaiseAggregationCanceled( System.Object sender, AggregationEventArgs e )
        {
            if ( aggregationCanceled_ != null )
                aggregationCanceled_( sender, e );
        }

        private AggregationEventHandler aggregationFinished_;
        public event AggregationEventHandler AggregationFinished
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                aggregationFinished_ = (AggregationEventHandler) System.Delegate.Combine( aggregationFinished_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                aggregationFinished_ = (AggregationEventHandler) System.Delegate.Remove( aggregationFinished_, value );
			}
		}
        /// <summary>
        /// Raising Finished does not reset any command state; the commands keep recording steps as
        /// before.
        /// </summary>
        public void RaiseAggregationFinished( System.Object sender, AggregationEventArgs e )
        {
            if ( aggregationFinished_ != null )
                aggregationFinished_( sender, e );
        }
    }
}
