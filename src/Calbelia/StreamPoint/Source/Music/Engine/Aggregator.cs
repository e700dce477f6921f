/*
 * Queues aggregation work for music libraries on a batch queue that runs at the given thread
 * priority, and republishes each job's lifecycle as library-level events. At construction, one job
 * is built for each library in the given collection and keyed by library Id, and its Added,
 * Started, Finished and Canceled events are wired to private handlers. After that the queue is
 * created and started. Aggregate only looks up the prebuilt job and adds it to the queue, so
 * repeat requests reuse the same job object. Forwarded events use this Aggregator as sender, and
 * their args carry the job's library.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.CompilerServices;

using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Threading;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Coordinates the aggregation of music libraries.
	/// </summary>
	public class Aggregator : Disposable, IAggregator
	{
		[NonSerialized]                                         
		private static Log Log = new Log();


		private IMusicLibraryCollection m_libraries;
		private AggregationJobMap m_jobs;
		private IBatchQueue m_aggregationQueue;

		public event AggregationEventHandler AggregationAdded;
		public event AggregationEventHandler AggregationStarted;
		public event AggregationEventHandler AggregationCanceled;
		public event AggregationEventHandler AggregationFinished;

		/************************************************************
		 *              C O N S T R U C T O R S                     *
		 ************************************************************/
		public Aggregator(IMusicLibraryCollection libraries, ThreadPriority threadPriority)
		{
			// m_libraries must be assigned before PreCreateAndRegisterJobs, because that method
			// enumerates it to build the job map.
			m_libraries = libraries;

			PreCreateAndRegisterJobs();

			m_aggregationQueue = new BatchQueue("AggregatorBatchQueue", threadPriority, true);
			// The queue gets the constructing thread's UI culture, so culture-dependent work it
			// runs, such as the Resources message built in AggregationJob.Run, follows the
			// creator's culture.
			m_aggregationQueue.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			m_aggregationQueue.Start();
		}

		/************************************************************
		 *              D I S P O S E                               *
		 ************************************************************/
		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));

			if (disposing)
			{
				// Pending jobs are canceled before the queue is disposed. Job handlers stay
				// attached until after disposal, so job events raised while shutting down are
				// still forwarded.
				CancelAll();

				m_aggregationQueue.Dispose();

				UnregisterJobs();
			}
		}
		/***********************************************************/

		#region IAggregator Members

		/// <summary>
		/// Aggregates a music library on demand.
		/// </summary>
		/// <param name="library"></param>
		public void Aggregate(IMusicLibrary library)
		{
			Require.IsNotNull(library);
			Require.IsNotNull(library.Parent);

			// The job is looked up by library Id in the map built at construction. A library
			// missing from the constructor's collection has no entry, and the indexer yields null
			// for it.
			IJob job = m_jobs[library];
			m_aggregationQueue.Add(job);
		}

		/// <summary>
		/// Aggregates multiple music libraries on demand.
		/// </summary>
		/// <param name="libraries"></param>
		/// <param name="automaticOnly"></param>
		public void Aggregate(IMusicLibraryCollection libraries, bool automaticOnly)
		{
			Require.IsNotNull(libraries);

			// Libraries whose parent is unavailable are always skipped. With automaticOnly false,
			// every other library is queued in aggregation order. With true, OnDemand libraries
			// are skipped as well, and libraries in any other mode are queued.
			foreach (IMusicLibrary library in libraries.SortedByAggregationOrder)
			{
				if (library.Parent.Available)
				{
					if (!(automaticOnly && library.AggregationMode == AggregationMode.OnDemand))
					{
						Aggregate(library);
					}
				}
			}
		}

		/// <summary>
		/// Cancels all aggregation jobs.
		/// </summary>
		public void CancelAll()
		{
			m_aggregationQueue.CancelAll();
		}
		#endregion

		#region Events
		private void PreCreateAndRegisterJobs()
		{
			m_jobs = new AggregationJobMap();
			foreach (IMusicLibrary library in m_libraries)
			{
				// Handlers are attached once per job here, so queuing the same job again does not
				// add duplicate subscriptions.
				IJob job = m_jobs.Add(library);
				job.Added		+= new EventHandler(OnAggregationAdded);
				job.Started		+= new EventHandler(OnAggregationStarted);
				job.Finished	+= new EventHandler(OnAggregationFinished);
				job.Canceled	+= new OperationCanceledEventHandler(OnAggregationCanceled);
			}
		}

		private void UnregisterJobs()
		{
			foreach (IJob job in m_jobs)
			{
				// Removing a freshly created delegate works because delegates compare equal by
				// target and method.
				job.Added		-= new EventHandler(OnAggregationAdded);
				job.Started		-= new EventHandler(OnAggregationStarted);
				job.Finished	-= new EventHandler(OnAggregationFinished);
				job.Canceled	-= new OperationCanceledEventHandler(OnAggregationCanceled);
			}
		}

		/// <summary>
		/// Raising with no subscribers is a no-op. The callers pass this Aggregator as sender in
		/// place of the job.
		/// </summary>
		private void RaiseAggregationAdded(object sender, AggregationEventArgs e)
		{
			if (AggregationAdded == null)
			{
				return;
			}
			AggregationAdded(sender, e);
		}

		private void OnAggregationAdded(object sender, EventArgs e)
		{
			// The library is put into AggregationEventArgs so subscribers learn which library
			// changed state without seeing the private job type.
			AggregationJob job = sender as AggregationJob;
			RaiseAggregationAdded(this, new AggregationEventArgs(job.Library));
		}

		private void RaiseAggregationStarted(object sender, AggregationEventArgs e)
		{
			if (AggregationStarted == null)
			{
				return;
			}
			AggregationStarted(sender, e);
		}

		private void OnAggregationStarted(object sender, EventArgs e)
		{
			AggregationJob job = sender as AggregationJob;
			RaiseAggregationStarted(this, new AggregationEventArgs(job.Library));
		}

		private void RaiseAggregationCanceled(object sender, AggregationEventArgs e)
		{
			if (AggregationCanceled == null)
			{
				return;
			}
			AggregationCanceled(sender, e);
		}

		private void OnAggregationCanceled(object sender, OperationCanceledEventArgs e)
		{
			AggregationJob job = sender as AggregationJob;
			// Canceled args also carry the original OperationCanceledEventArgs.
			RaiseAggregationCanceled(this, new AggregationEventArgs(job.Library, e));
		}

		private void RaiseAggregationFinished(object sender, AggregationEventArgs e)
		{
			if (AggregationFinished == null)
			{
				return;
			}
			AggregationFinished(sender, e);
		}

		private void OnAggregationFinished(object sender, EventArgs e)
		{
			AggregationJob job = sender as AggregationJob;
			RaiseAggregationFinished(this, new AggregationEventArgs(job.Library));
		}
		#endregion

		#region Nested Types
		/// <summary>
		/// Adapts one music library to the batch queue. Run performs the library's aggregation, and
		/// cancel requests are passed straight to the library.
		/// </summary>
		private class AggregationJob : AbstractJob, IJob, ICancelable
		{
			private IMusicLibrary m_library;

			/// <summary>
			/// The base job id is the text form of the same library Id that keys AggregationJobMap.
			/// </summary>
			public AggregationJob(IMusicLibrary library)
				: base(library.Id.ToString())
			{
				m_library = library;
			}

			#region Runnable Members

			public override void Run()
			{
				Log.Info(string.Format("{0}", m_library.Id.ToString()));
				
				try
				{
					m_library.Aggregate();
				}
				catch (ApplicationNotAvailableException e)
				{
					// ApplicationNotAvailableException is rethrown as a new one whose message
					// names the library's parent, with the original kept as inner exception. Other
					// exceptions pass through unchanged.
					throw new ApplicationNotAvailableException(Resources.PlayerProblem(m_library.Parent.Name), e);
				}
			}

			public override bool CancelRequested
			{
				// Write-only: setting it only forwards the flag to the library, so any
				// cancellation takes effect inside the library's Aggregate.
				set { m_library.CancelRequested = value; }
			}
			#endregion

			/// <summary>
			/// Gets the associated <see cref="IMusicLibrary">music library</see>.
			/// </summary>
			public IMusicLibrary Library
			{
				get { return m_library; }
			}

			#region AbstractJob Methods (Work-Around: for 'internal' methods on explicit interface implementation)
			/// <summary>
			/// These explicit IJob members only forward to AbstractJob, exposing its members
			/// through the interface used by the queue and the Aggregator.
			/// </summary>
			void IJob.Add()
			{
				base.Add();
			}

			void IJob.Start()
			{
				base.Start();
			}

			void IJob.Finish()
			{
				base.Finish();
			}

			string IJob.Id
			{
				get { return base.Id; }
			}

			bool IJob.Running
			{
				get { return base.Running; }
			}

			event EventHandler IJob.Added
			{
				add
				{
					base.Added += value;
				}
				remove
				{
					base.Added -= value;
				}
			}

			event EventHandler IJob.Started
			{
				add
				{
					base.Started += value;
				}
				remove
				{
					base.Started -= value;
				}
			}

			event EventHandler IJob.Finished
			{
				add
				{
					base.Finished += value;
				}
				remove
				{
					base.Finished -= value;
				}
			}

			event OperationCanceledEventHandler IJob.Canceled
			{
				add
				{
					base.Canceled += value;
				}
				remove
				{
					base.Canceled -= value;
				}
			}
			#endregion
		}

		/// <summary>
		/// Maps library Id to its job in a Hashtable, so enumeration yields jobs in no defined
		/// order.
		/// </summary>
		private class AggregationJobMap : IEnumerable
		{
			private Hashtable m_jobs;

			public AggregationJobMap()
			{
				m_jobs = new Hashtable();
			}

			#region IEnumerable Members
			public IEnumerator GetEnumerator()
			{
				return m_jobs.Values.GetEnumerator();
			}
			#endregion

			public IJob Add(IMusicLibrary library)
			{
				IJob job = new AggregationJob(library);
				// Hashtable.Add throws ArgumentException if two libraries share an Id.
				m_jobs.Add(library.Id, job);
				return job;
			}

			public IJob this[IMusicLibrary library]
			{
				// Returns null for an Id that was never added.
				get { return m_jobs[library.Id] as IJob; }
			}
		}
		#endregion
	}
}
