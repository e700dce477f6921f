/*
 * Radio counterpart of the playlist source collection: the same Contains, Clear, Add and Remove
 * members, typed for IRadioSource.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
    public interface IRadioSourceCollection : IItemCollection
    {
        bool Contains(IRadioSource radioSource);
        void Clear();
        void Add(IRadioSource radioSource);
        void Remove(IRadioSource radioSource);
    }
}
