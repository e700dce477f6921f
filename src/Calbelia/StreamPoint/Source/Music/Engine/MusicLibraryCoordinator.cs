/*
 * Gives callers one entry point for aggregating the library collection it was given. Each request
 * is passed to the injected aggregator together with that collection. The aggregator's four
 * lifecycle events are re-raised with this coordinator as sender and the event args unchanged.
 * Handlers are attached in the constructor and detached in Dispose, which does not dispose the
 * aggregator itself.
 */
using System;
using System.Runtime.CompilerServices;

using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Coordinates aggregation of music libraries.
	/// </summary>
	public sealed class MusicLibraryCoordinator : Disposable, IMusicLibraryCoordinator
	{
		[NonSerialized]                                         
		private static Log Log = new Log();
		
		private IMusicLibraryCollection m_musicLibraries;
		private IMusicRepository m_repository;
		private IAggregator m_aggregator;

		public event AggregationEventHandler AggregationAdded;
		public event AggregationEventHandler AggregationStarted;
		public event AggregationEventHandler AggregationCanceled;
		public event AggregationEventHandler AggregationFinished;

		public MusicLibraryCoordinator(IMusicLibraryCollection musicLibraries, IMusicRepository musicRepository, IAggregator aggregator)
		{
			Require.IsNotNull(musicLibraries);
			Require.IsNotNull(musicRepository);
			Require.IsNotNull(aggregator);

			m_musicLibraries = musicLibraries;
			m_repository = musicRepository;
			m_aggregator = aggregator;

			m_aggregator.AggregationAdded		+= new AggregationEventHandler(OnAggregationAdded);
			m_aggregator.AggregationStarted		+= new AggregationEventHandler(OnAggregationStarted);
			m_aggregator.AggregationCanceled	+= new AggregationEventHandler(OnAggregationCanceled);
			m_aggregator.AggregationFinished	+= new AggregationEventHandler(OnAggregationFinished);
		}

		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));

			if (disposing)
			{
				// Detaching drops the aggregator's references to this coordinator, so events stop
				// being forwarded after disposal. Fresh delegates match the attached ones because
				// delegates compare by target and method.
				m_aggregator.AggregationAdded		-= new AggregationEventHandler(OnAggregationAdded);
				m_aggregator.AggregationStarted		-= new AggregationEventHandler(OnAggregationStarted);
				m_aggregator.AggregationCanceled	-= new AggregationEventHandler(OnAggregationCanceled);
				m_aggregator.AggregationFinished	-= new AggregationEventHandler(OnAggregationFinished);
			}
		}

        #region IMusicLibraryCoordinator Members
		/// <summary>
		/// Aggregates all music libraries on demand.
		/// </summary>
        public void AggregateAll()
        {
			// Passing false queues every library whose parent is available, whatever its
			// aggregation mode.
			m_aggregator.Aggregate(m_musicLibraries, false);
		}

		/// <summary>
		/// Aggregates all automatic music libraries on demand.
		/// </summary>
        public void AggregateAllAutomatic()
        {
			// Passing true also skips libraries in OnDemand mode, so only libraries in other modes
			// with an available parent are queued.
			m_aggregator.Aggregate(m_musicLibraries, true);
		}

        public void Aggregate(MusicApplicationIds applicationId)
        {
            // The library is looked up by application id in this coordinator's collection. The
            // aggregator requires both it and its parent to be non-null.
            m_aggregator.Aggregate(m_musicLibraries[applicationId]);
        }

		/// <summary>
		/// Cancels the aggregation of music libraries.
		/// </summary>
		public void CancelAggregation()
		{
			m_aggregator.CancelAll();
        }

		#region Events
		/// <summary>
		/// Raising with no subscribers does nothing. These methods are called only from the
		/// delegation handlers below, which pass this as sender.
		/// </summary>
		private void RaiseAggregationAdded(object sender, AggregationEventArgs e)
		{
			if (AggregationAdded == null)
			{
				return;
			}
			AggregationAdded(sender, e);
		}

		private void RaiseAggregationStarted(object sender, AggregationEventArgs e)
		{
			if (AggregationStarted == null)
			{
				return;
			}
			AggregationStarted(sender, e);
		}

		private void RaiseAggregationCanceled(object sender, AggregationEventArgs e)
		{
			if (AggregationCanceled == null)
			{
				return;
			}
			AggregationCanceled(sender, e);
		}

        private void RaiseAggregationFinished(object sender, AggregationEventArgs e)
        {
            if (AggregationFinished == null)
            {
                return;
            }
            AggregationFinished(sender, e);
        }
        #endregion

        #region Event Delegation
        /// <summary>
        /// The incoming sender is the aggregator and is replaced, so subscribers see the
        /// coordinator, while the library stays available through the args.
        /// </summary>
        private void OnAggregationAdded(object sender, AggregationEventArgs e)
        {
            RaiseAggregationAdded(this, e);
        }

		private void OnAggregationStarted(object sender, AggregationEventArgs e)
		{
			RaiseAggregationStarted(this, e);
		}

		private void OnAggregationCanceled(object sender, AggregationEventArgs e)
		{
			RaiseAggregationCanceled(this, e);
		}

		private void OnAggregationFinished(object sender, AggregationEventArgs e)
		{
			RaiseAggregationFinished(this, e);
		}
		#endregion

		#endregion
	}
}
