/*
 * Mutable collection of playlist sources built on IItemCollection. Contains, Add and Remove take
 * the source object itself rather than its Id.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
    public interface IMusicPlaylistSourceCollection : IItemCollection
    {
        bool Contains(IMusicPlaylistSource musicPlaylistSource);
        void Clear();
        void Add(IMusicPlaylistSource musicPlaylistSource);
        void Remove(IMusicPlaylistSource musicPlaylistSource);
    }
}
