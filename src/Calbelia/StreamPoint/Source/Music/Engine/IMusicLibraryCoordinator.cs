/*
 * Coordinates aggregation in three ways: all libraries, the automatic-only variant, or one library
 * chosen by application id. It also offers a cancel and raises the same four aggregation events as
 * the aggregator.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicLibraryCoordinator: IDisposable
    {
        void AggregateAll();
        void AggregateAllAutomatic();
        void Aggregate(MusicApplicationIds applicationId);
        void CancelAggregation();

        event AggregationEventHandler AggregationAdded;
        event AggregationEventHandler AggregationStarted;
        event AggregationEventHandler AggregationCanceled;
        event AggregationEventHandler AggregationFinished;
    }
}
