/*
 * Holds artists in the inherited m_items list and a hashtable index keyed by artist name. Every
 * addition goes through Add, which appends to the list and sets the index entry. A second artist
 * with the same name is therefore listed twice, while Find and Contains return the later one.
 * Lookups go by the exact name string, not by the artist objects' Equals.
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

    public class MusicArtistCollection : ItemCollection, IMusicArtistCollection
    {
        public MusicArtistCollection()
        {
            m_index = new Hashtable();
        }

        //-----------------------------------------------------------------

        public IMusicArtist this[int index]
        {
            get
            {
                // Positions run from 0 to Count - 1.
                Assert.InRange(index, "index", 0, Count - 1);
                return m_items[index] as IMusicArtist;
            }
        }

        //-----------------------------------------------------------------

        public bool Contains(IMusicArtist artist)
        {
            return Find(artist) != null;
        }

        //-----------------------------------------------------------------

        public IMusicArtist Find(IMusicArtist artist)
        {
            Require.IsNotNull(artist);

            // Looks up by the artist's name, so a different artist object with the same name is
            // found; an absent name yields null.
            return m_index[artist.Artist] as IMusicArtist;
        }

        //-----------------------------------------------------------------

        public IMusicArtist Find(string artist)
        {
            Require.IsNotNull(artist);

            return m_index[artist] as IMusicArtist;
        }

        //-----------------------------------------------------------------

        public IMusicArtist[] ToArray()
        {
            return m_items.ToArray(typeof (IMusicArtist)) as IMusicArtist[];
        }

        //-----------------------------------------------------------------

        public void Clear()
        {
            // Both stores are emptied together so the index never points at artists no longer
            // listed.
            m_items.Clear();
            m_index.Clear();
        }

        //-----------------------------------------------------------------

        public void Add(IMusicArtist artist)
        {
            m_items.Add(artist);
            // The indexer overwrites an existing name instead of throwing.
            m_index[artist.Artist] = artist;
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicArtistCollection tracks)
        {
            // Each artist goes through Add, so it is both listed and indexed for Find and
            // Contains.
            foreach (IMusicArtist track in tracks)
            {
                Add(track);
            }
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicArtist[] tracks)
        {
            foreach (IMusicArtist track in tracks)
            {
                Add(track);
            }
        }

        //-----------------------------------------------------------------

        public void Remove(IMusicArtist artist)
        {
            m_items.Remove(artist);
            // The list loses the first entry that Equals the artist, and the index loses the name
            // even if another listed artist still carries it.
            m_index.Remove(artist.Artist);
        }

        //-----------------------------------------------------------------

        private Hashtable m_index;

        //-----------------------------------------------------------------

        [NonSerialized]
        private static Log Log = new Log();
    }
}
