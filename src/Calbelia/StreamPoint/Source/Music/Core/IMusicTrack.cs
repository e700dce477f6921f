/*
 * Describes a music track as a keyed music item with album, artist, genre, duration, URL, format
 * and licence fields, plus operations to compare, combine and drop sources.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Music.Core {
    public interface IMusicTrack : IMusicItem, IKeyedItem {
        bool Equivalent(IMusicTrack track);

        string Album { get; set; }

        string Artist { get; set; }

        string Genre { get; set; }

        int Time { get; set; }

        string Url { get; set; }
        /// <summary>
        /// Read-only, unlike Url, so implementations derive it.
        /// </summary>
        string NormalizedUrl { get; }

        string Type { get; set; }

        int BitRate { get; set; }

        string TrackNumber { get; set; }

        string LicenceUrl { get; set; }

        void Merge(IMusicTrack track);

        void RemoveSource(string source);
    }
}
