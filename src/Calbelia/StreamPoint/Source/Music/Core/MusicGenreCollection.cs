/*
 * Holds genres in the inherited m_items list plus a hashtable index keyed by genre name. Add
 * refuses a name already indexed, and both AddRange overloads go through Add, so adding never
 * lists a name twice while indexing only one copy. Find and Contains look only at the index.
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

    public class MusicGenreCollection : ItemCollection, IMusicGenreCollection
    {
        public MusicGenreCollection()
        {
            m_index = new Hashtable();
        }

        //-----------------------------------------------------------------

        public IMusicGenre this[int index]
        {
            get
            {
                // Positions run from 0 to Count - 1.
                Assert.InRange(index, "index", 0, Count - 1);
                return m_items[index] as IMusicGenre;
            }
        }

        //-----------------------------------------------------------------

        public bool Contains(IMusicGenre genre)
        {
            return Find(genre) != null;
        }

        //-----------------------------------------------------------------

        public IMusicGenre Find(IMusicGenre genre)
        {
            Require.IsNotNull(genre);

            // Looks up by name, so another genre object with the same name is found; an absent
            // name yields null.
            return m_index[genre.Genre] as IMusicGenre;
        }

        //-----------------------------------------------------------------

        public IMusicGenre Find(string genre)
        {
            Require.IsNotNull(genre);

            return m_index[genre] as IMusicGenre;
        }

        //-----------------------------------------------------------------

        public IMusicGenre[] ToArray()
        {
            return m_items.ToArray(typeof (IMusicGenre)) as IMusicGenre[];
        }

        //-----------------------------------------------------------------

        public void Clear()
        {
            // Cleared together so Find never returns a genre that is no longer listed.
            m_items.Clear();
            m_index.Clear();
        }

        //-----------------------------------------------------------------

        public void Add(IMusicGenre genre)
        {
            // Hashtable.Add throws on a duplicate genre name, before m_items receives the genre.
            m_index.Add(genre.Genre, genre);
            m_items.Add(genre);
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicGenreCollection tracks)
        {
            // Each genre goes through Add, so it is both listed and indexed.
            foreach (IMusicGenre track in tracks)
            {
                // A repeated name throws from Add and ends the loop, leaving the genres before it
                // added.
                Add(track);
            }
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicGenre[] tracks)
        {
            foreach (IMusicGenre track in tracks)
            {
                Add(track);
            }
        }

        //-----------------------------------------------------------------

        public void Remove(IMusicGenre genre)
        {
            // The list loses the first entry that Equals the genre; the index loses its name.
            m_items.Remove(genre);
            m_index.Remove(genre.Genre);
        }

        //-----------------------------------------------------------------

        private Hashtable m_index;

        //-----------------------------------------------------------------

        [NonSerialized]
        private static Log Log = new Log();
    }
}
