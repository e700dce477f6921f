/*
 * Aggregation settings for one library. Order and hysteresis are read-only ints with no stated
 * range, while the mode and the separate enable flags for tracks, playlists and radios can all be
 * set.
 */
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface ILibraryConfiguration
    {
        int AggregationOrder
        {
            get;
        }
        int AggregationHysteresis
        {
            get;
        }
        AggregationMode AggregationMode
        {
            get;
            set;
        }
        bool TracksAggregationEnabled
        {
            get;
            set;
        }
        bool PlaylistsAggregationEnabled
        {
            get;
            set;
        }
        bool RadiosAggregationEnabled
        {
            get;
            set;
        }
    }
}
