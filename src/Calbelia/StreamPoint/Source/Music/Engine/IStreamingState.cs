/*
 * A settable Streaming flag plus a StateChanged event that uses the base StateChangeHandler
 * delegate.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IStreamingState
    {
        bool Streaming
        {
            get;
            set;
        }
        event StateChangeHandler StateChanged;
    }
}
