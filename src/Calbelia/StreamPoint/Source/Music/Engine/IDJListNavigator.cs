/*
 * Steps through a track list in two styles: TryMoveNext and TryMovePrevious return a track, while
 * MoveNext and MovePrevious report success as a bool.
 */
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IDJListNavigator
    {
        IMusicTrack Current
        {
            get;
        }
        int CurrentPosition
        {
            get;
        }
        void Reset();
        IMusicTrack TryMoveNext();
        IMusicTrack TryMovePrevious();
        bool MoveNext();
        bool MovePrevious();
    }
}
