/*
 * Aggregates music libraries, either one at a time or from a collection, and reports each stage
 * through four events that share the aggregation delegate.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IAggregator: IDisposable
    {
        void Aggregate(IMusicLibrary library);
        void Aggregate(IMusicLibraryCollection libraries, bool automaticOnly);
        /// <summary>
        /// CancelAll takes no library argument, so it cannot target a single aggregation.
        /// </summary>
        void CancelAll();

        event AggregationEventHandler AggregationAdded;
        event AggregationEventHandler AggregationStarted;
        event AggregationEventHandler AggregationCanceled;
        event AggregationEventHandler AggregationFinished;
    }
}
