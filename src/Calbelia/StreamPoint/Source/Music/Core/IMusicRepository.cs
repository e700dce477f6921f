/*
 * Declares the contract for a music store holding tracks, playlists and radios, plus per-library
 * aggregation settings. Callers read through Select methods, which take a query and a sort string
 * and return typed collections, and through matching Get…Count methods. They write through Add,
 * AddRange, Update and Remove overloads for each item kind. Path, Load and Save tie the store to
 * persisted data, while InvalidateCache overloads and the Changed event are declared for
 * signalling changes.
 */
using Calbelia.StreamPoint.Source.Core;
using System;

namespace Calbelia.StreamPoint.Source.Music.Core {
    public interface IMusicRepository {
        /// <summary>
        /// BeginWrite and EndWrite take no arguments and return nothing, so callers must pair them
        /// themselves.
        /// </summary>
        void BeginWrite();
        void EndWrite();
        string Path { get; set; }
        void Load();
        void Save();
        string[] GetSources();
        IMusicTrackCollection SelectMusicTracks(string query, string sort);
        int GetMusicTrackCount();
        IMusicAlbumCollection SelectMusicAlbums(string query, string sort);
        int GetMusicAlbumCount();
        IMusicArtistCollection SelectMusicArtists(string query, string sort);
        int GetMusicArtistCount();
        IMusicGenreCollection SelectMusicGenres(string query, string sort);
        int GetMusicGenreCount();
        IMusicPlaylistCollection SelectMusicPlaylists(string query, string sort);
        int GetMusicPlaylistCount();
        /// <summary>
        /// Unlike the other Select methods, this one takes a track instead of a query and sort
        /// string.
        /// </summary>
        IMusicPlaylistCollection SelectMusicPlaylistsContaining(IMusicTrack track);
        /// <summary>
        /// Source selectors return plain string arrays, not item collections.
        /// </summary>
        string[] SelectMusicPlaylistSources(string query);
        IRadioCollection SelectRadios(string query, string sort);
        int GetRadioCount();
        string[] SelectRadioSources(string query);
        void Clear();
        void RemoveItemsForSource(string source);
        void InvalidateCache();
        void InvalidateCache(IMusicTrack track);
        void InvalidateCache(IMusicPlaylist playlist);
        void InvalidateCache(IRadio radio);
        void Add(IMusicTrack track);
        void AddRange(IMusicTrackCollection tracks);
        void Update(IMusicTrack track);
        void Remove(IMusicTrack track);
        void Add(IMusicPlaylist playlist);
        void AddRange(IMusicPlaylistCollection playlists);
        void Update(IMusicPlaylist playlist);
        void Remove(IMusicPlaylist playlist);
        void Add(IRadio radio);
        void AddRange(IRadioCollection radios);
        void Update(IRadio radio);
        void Remove(IRadio radio);
        /// <summary>
        /// Aggregation date and mode are keyed by a library id string, apart from the item
        /// collections.
        /// </summary>
        DateTime GetAggregationDate(string libraryId);
        void SetAggregationDate(string libraryId, DateTime date);
        string GetAggregationMode(string libraryId);
        void SetAggregationMode(string libraryId, string aggregationMode);
        event EventHandler Changed;
    }
}
