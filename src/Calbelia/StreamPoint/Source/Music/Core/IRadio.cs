/*
 * Describes a radio station as a keyed music item with a genre, a URL and a Merge operation taking
 * another radio.
 */
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Music.Core {
    public interface IRadio : IMusicItem, IKeyedItem {
        string Genre { get; set; }

        string Url { get; set; }

        void Merge(IRadio radio);
    }
}
