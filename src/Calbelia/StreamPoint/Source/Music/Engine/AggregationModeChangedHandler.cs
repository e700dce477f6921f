/*
 * Delegate for aggregation-mode changes: its first argument is typed as an IMusicLibrary instead
 * of the plain object sender of the aggregation event delegate.
 */
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public delegate void AggregationModeChangedHandler(IMusicLibrary library, AggregationModeChangedEventArgs e);
    
}
