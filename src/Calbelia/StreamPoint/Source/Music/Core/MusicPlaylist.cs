/*
 * Represents a named playlist with a source and a track collection, built only through the Create
 * factories. Construction stores name and source, then resolves a semicolon-separated string of
 * track keys against a repository. It runs one query per key, keeps the first match and skips keys
 * that find nothing. Equality and hashing use Name and Source only, so key and tracks never affect
 * them. Merge replaces this playlist's tracks and name with another's.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using System;

    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.StreamPoint.Source.Core;

    #endregion Using directives

    public class MusicPlaylist : MusicItem, IMusicPlaylist
    {
        #region Private Construction

        private MusicPlaylist(IMusicRepository repository, 
            int key, 
            string name, 
            string source,
            string trackKeys)
            : base(key, new MusicHandle(key))
        {
            // Name and source may be empty, as the parameterless Create gives them, but not null.
            Require.IsNotNull(name, "name");
            Require.IsNotNull(source, "source");

            Name       = name;
            Source     = source;

            GetTracks(repository, trackKeys);
        }

        #endregion Private Construction

        #region Factory Methods

        public static IMusicPlaylist Create()
        {
            // No repository and no keys, so the playlist starts with an empty track list and the
            // NoId key.
            return new MusicPlaylist(null, NoId, string.Empty, string.Empty,string.Empty);
        }

        //-----------------------------------------------------------------

        public static IMusicPlaylist Create(IMusicRepository repository,string name,
            string source, string trackKeys)
        {
            return new MusicPlaylist(repository, NoId, name, source,trackKeys);
        }

        //-----------------------------------------------------------------

        public static IMusicPlaylist Create(IMusicRepository repository,int key, string name,
            string source, string trackKeys)
        {
            return new MusicPlaylist(repository, key, name, source,trackKeys);
        }

        #endregion Factory Methods

        #region Object overrides

        public override string ToString()
        {
            return string.Format("[{0}: Key={1}, Name={2}, Source={3}]",
                                 GetType().Name,
                                 Key,
                                 Name,
                                 Source);
        }

        //-----------------------------------------------------------------

        public override bool Equals(object obj)
        {
            return Equals(obj as IMusicPlaylist);
        }

        //-----------------------------------------------------------------

        public bool Equals(IMusicPlaylist playlist)
        {
            if (ReferenceEquals(playlist, null))
            {
                return false;
            }

            // Key and tracks are ignored: two playlists with different keys but the same name and
            // source are equal.
            return Name.Equals(playlist.Name) &&
                   Source.Equals(playlist.Source);
        }

        //-----------------------------------------------------------------

        public override int GetHashCode()
        {
            // XOR of the two string hashes agrees with Equals, which matches on exactly these two
            // values.
            return Name.GetHashCode() ^ Source.GetHashCode();
        }

        #endregion Object overrides

        #region IPlaylist Interface

        public void Clear()
        {
            m_tracks.Clear();
        }

        //-----------------------------------------------------------------

        public IMusicTrackCollection Tracks
        {
            get { return m_tracks; }
        }

        //-----------------------------------------------------------------

        public void Merge(IMusicPlaylist playlist)
        {
            CopyFrom(playlist);
        }

        #endregion IPlaylist Interface

        #region Private members

        private void GetTracks(IMusicRepository repository, string trackKeys)
        {
            m_tracks=new MusicTrackCollection();

            // The track collection exists even on this early return, so Tracks is never null after
            // construction.
            if (repository==null || trackKeys.Length==0)
            {
                return;
            }

            // For example 12;;40 splits into 12, an empty entry and 40; the empty entry is skipped
            // below and the others are looked up in order.
            string[] pathKeys = trackKeys.Split(';');

            foreach (string key in pathKeys)
            {
                if (key.Length==0)
                {
                    continue;
                }

                // Doubling single quotes keeps a key such as a'b inside the quoted filter literal
                // as 'a''b'.
                IMusicTrackCollection tracks = repository.SelectMusicTracks(string.Format("Key = '{0}'", key.Replace("'", "''")), "");

                if (tracks.Count==0)
                {
                    continue;
                }

                // Only the first match is used when several tracks share the key.
                IMusicTrack track = tracks[0];

                Tracks.Add(track);
            }
        }

        //-----------------------------------------------------------------

        private void CopyFrom(IMusicPlaylist playlist)
        {
            // Cleared before the copy, so the result holds only the other playlist's tracks;
            // Source and Key stay as they were.
            Tracks.Clear();
            Tracks.AddRange(playlist.Tracks);
            Name = playlist.Name;
        }

        #endregion Private members

        #region Private Members

        private IMusicTrackCollection m_tracks;

        #endregion Private Members

        #region IKeyedItem

        int IKeyedItem.Key
        {
            get { return Key; }
            set { Key = value; }
        }

        #endregion IKeyedItem
    }
}
