/*
 * Holds albums in the inherited m_items list plus a hashtable index keyed by title and artist
 * joined with a semicolon. The list gives order and positional access, while Find and Contains
 * consult only the index. The two must therefore change together, as Clear, Add, AddRange and
 * Remove do. Add refuses a key already indexed, whereas AddRange appends regardless and lets the
 * later album take the index entry.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using System;
    using System.Collections;

    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.Diagnostics.Log;

    using Calbelia.StreamPoint.Source.Core;

    #endregion Using directives

    public class MusicAlbumCollection : ItemCollection, IMusicAlbumCollection
    {
        public MusicAlbumCollection()
        {
            m_index = new Hashtable();
        }

        //-----------------------------------------------------------------

        public IMusicAlbum this[int index]
        {
            get
            {
                // Valid positions run from 0 to Count - 1; with an empty collection no index
                // passes.
                Assert.InRange(index, "index", 0, Count - 1);
                return m_items[index] as IMusicAlbum;
            }
        }

        //-----------------------------------------------------------------

        public bool Contains(IMusicAlbum album)
        {
            // Matches by index key, not by Equals, so an album counts as present when any stored
            // album has the same title and artist text.
            return Find(album) != null;
        }

        //-----------------------------------------------------------------

        public IMusicAlbum Find(IMusicAlbum album)
        {
            Require.IsNotNull(album);

            return m_index[KeyForIndex(album)] as IMusicAlbum;
        }

        //-----------------------------------------------------------------

        public IMusicAlbum Find(string album, string artist)
        {
            Require.IsNotNull(album);
            Require.IsNotNull(artist);

            // Builds the same key text as KeyForIndex(IMusicAlbum), so album Blue and artist Joni
            // find an album added under Blue;Joni; a missing key yields null.
            return m_index[KeyForIndex(album, artist)] as IMusicAlbum;
        }

        //-----------------------------------------------------------------

        public IMusicAlbum[] ToArray()
        {
            return m_items.ToArray(typeof (IMusicAlbum)) as IMusicAlbum[];
        }

        //-----------------------------------------------------------------

        public void Clear()
        {
            m_items.Clear();
            m_index.Clear();
        }

        //-----------------------------------------------------------------

        public void Add(IMusicAlbum album)
        {
            // Hashtable.Add throws on a duplicate key, before m_items receives the album.
            m_index.Add(KeyForIndex(album), album);
            m_items.Add(album);
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicAlbumCollection tracks)
        {
            // Both m_items and the index are filled here, so Find and Contains
            // see the added albums.
            foreach (IMusicAlbum track in tracks)
            {
                m_items.Add(track);
                // The indexer overwrites rather than throws, so a repeated title and artist leaves
                // both albums in the list and the later one in the index.
                m_index[KeyForIndex(track)] = track;
            }
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicAlbum[] tracks)
        {
            foreach (IMusicAlbum track in tracks)
            {
                m_items.Add(track);
                m_index[KeyForIndex(track)] = track;
            }
        }

        //-----------------------------------------------------------------

        public void Remove(IMusicAlbum album)
        {
            // ArrayList.Remove drops only the first list entry that Equals the album, while the
            // index loses the key outright.
            m_items.Remove(album);
            m_index.Remove(KeyForIndex(album));
        }

        //-----------------------------------------------------------------

        private string KeyForIndex(IMusicAlbum album)
        {
            return album.Album + ";" + album.Artist;
        }

        //-----------------------------------------------------------------

        private string KeyForIndex(string album, string artist)
        {
            return album + ";" + artist;
        }

        //-----------------------------------------------------------------

        private Hashtable m_index;

        //-----------------------------------------------------------------

        [NonSerialized]
        private static Log Log = new Log();
    }
}
