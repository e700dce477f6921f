/*
 * Holds playlists in the inherited m_items list plus a hashtable from each playlist's Key to the
 * playlist. Identity inside the list is playlist equality, meaning name and source. Contains, Add
 * and Find(IMusicPlaylist) therefore treat two playlists with the same name and source as one,
 * while Find(int) goes through the key index. Merge folds an incoming playlist into an equal one
 * already held, or else adds it. AddUnique renames an incoming playlist until no held playlist
 * equals it.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using System;
    using System.Collections;

    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.Diagnostics.Log;
    using Calbelia.StreamPoint.Source.Core;

    #endregion Using Directives

    public class MusicPlaylistCollection : ItemCollection, IMusicPlaylistCollection
    {
        #region Construction

        public MusicPlaylistCollection()
        {
            m_keyIndex = new Hashtable();
        }

        #endregion Construction

        #region IPlaylistCollection Interface

        public IEnumerable SortedByKey
        {
            get
            {
                // Start by copying list so we dont sort the actual list
                ArrayList sortedPlaylists = new ArrayList(m_items);
                // The comparer orders by descending key, so keys 3, 7 and 5 come out as 7, 5, 3.
                sortedPlaylists.Sort(new PlaylistKeyComparer());
                return sortedPlaylists;
            }
        }

        //-----------------------------------------------------------------

        public IMusicPlaylist this[int index]
        {
            get
            {
                // Positions run from 0 to Count - 1.
                Require.InRange(index, "index", 0, Count - 1);
                return m_items[index] as IMusicPlaylist;
            }
        }

        //-----------------------------------------------------------------

        public bool Contains(IMusicPlaylist playlist)
        {
            Require.IsNotNull(playlist);

            // ArrayList.Contains uses Equals, so this is a name and source match rather than an
            // identity or key check.
            return m_items.Contains(playlist);
        }

        //-----------------------------------------------------------------

        public IMusicPlaylist Find(IMusicPlaylist playlist)
        {
            Require.IsNotNull(playlist);

            foreach (IMusicPlaylist item in m_items)
            {
                // Uses the incoming playlist's Equals and returns the first held playlist it
                // accepts.
                if (playlist.Equals(item))
                {
                    return item;
                }
            }

            return null;
        }

        //-----------------------------------------------------------------

        public IMusicPlaylist Find(int key)
        {
            // Returns null for an unknown key.
            return m_keyIndex[key] as IMusicPlaylist;
        }

        //-----------------------------------------------------------------

        public void Clear()
        {
            m_items.Clear();
            m_keyIndex.Clear();
        }

        //-----------------------------------------------------------------

        public void Add(IMusicPlaylist playlist)
        {
            Require.IsNotNull(playlist);
            // A playlist with the same name and source as one already held is rejected with
            // ExistingItemException.
            Require.IsTrue(!Contains(playlist),
                         string.Format("'{0}' already exists", playlist.ToString()),
                         typeof (ExistingItemException));

            // Runs after the checks and before either store changes, so if it throws nothing is
            // added.
            CheckCancellation();

            m_items.Add(playlist);
            // Keys need not be unique: several playlists created with NoId share -1, and the index
            // keeps only the last one added.
            m_keyIndex[playlist.Key] = playlist;
        }

        //-----------------------------------------------------------------

        public void AddUnique(IMusicPlaylist playlist)
        {
            Require.IsNotNull(playlist);

            // Renames the caller's playlist object itself before adding it.
            playlist.Name = GetUniqueName(playlist);

            Add(playlist);
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicPlaylistCollection playlists)
        {
            Require.IsNotNull(playlists);

            foreach (IMusicPlaylist item in playlists)
            {
                // Add throws on the first duplicate and ends the loop, leaving earlier playlists
                // added.
                Add(item);
            }
        }

        //-----------------------------------------------------------------

        public void AddRange(IMusicPlaylist[] playlists)
        {
            Require.IsNotNull(playlists);

            foreach (IMusicPlaylist item in playlists)
            {
                Add(item);
            }
        }

        //-----------------------------------------------------------------

        public int Merge(IMusicPlaylist playlist)
        {
            Require.IsNotNull(playlist);

            IMusicPlaylist existing = Find(playlist);

            if (existing != null)
            {
                // The existing playlist keeps its key and place, so the key index stays valid; it
                // takes the incoming tracks and name.
                existing.Merge(playlist);

                return existing.Key;
            }

            Add(playlist);

            // NoId tells the caller the playlist was added rather than merged.
            return MusicPlaylist.NoId;
        }

        //-----------------------------------------------------------------

        public int[] MergeRange(IMusicPlaylistCollection playlists)
        {
            Require.IsNotNull(playlists);

            return DoMergeRange(playlists);
        }

        //-----------------------------------------------------------------

        public int[] MergeRange(IMusicPlaylist[] playlists)
        {
            Require.IsNotNull(playlists);

            return DoMergeRange(playlists);
        }

        //-----------------------------------------------------------------

        public void Remove(IMusicPlaylist playlist)
        {
            Require.IsNotNull(playlist);

            Require.IsTrue(Contains(playlist),
                         string.Format("Playlist : '({0}, {1})' does not exist",
                             playlist.Name,
                             playlist.Source),
                         typeof (InexistentItemException));

            m_items.Remove(playlist);
            m_keyIndex.Remove(playlist.Key);
        }

        #endregion IPlaylistCollection Interface

        #region Private members

        private int[] DoMergeRange(IEnumerable playlists)
        {
            ArrayList mergedKeys = new ArrayList();

            foreach (IMusicPlaylist playlist in playlists)
            {
                // For example, take three incoming playlists where the first two equal the held
                // playlist with key 4 and the third is new. Merge gives 4, 4 and NoId, so the
                // result is just [4].
                int mergedKey = Merge(playlist);

                if (mergedKey != MusicPlaylist.NoId)
                {
                    if (!mergedKeys.Contains(mergedKey))
                    {
                        mergedKeys.Add(mergedKey);
                    }
                }
            }

            return mergedKeys.ToArray(typeof (int)) as int[];
        }

        //-----------------------------------------------------------------

        private string GetUniqueName(IMusicPlaylist playlist)
        {
            int    index    = 0;
            string baseName = playlist.Name;

            // Create a temp playlist with the candidate unique name and check if already exists in collection.
            IMusicPlaylist tempPlaylist = MusicPlaylist.Create(null,playlist.Name, playlist.Source,string.Empty);

            // Say this source already holds playlists named Mix and Mix (1). Candidates then run
            // Mix, Mix (1), Mix (2), and Mix (2) is returned, while a name already free comes back
            // unchanged. Each candidate builds on the base name, and the temp playlist has no
            // repository, so no tracks are looked up.
            while (Contains(tempPlaylist))
            {
                // Rename the temp
                tempPlaylist.Name = string.Format("{0} ({1})", baseName, ++index);
            }

            // Return the name we found with 
            return tempPlaylist.Name;
        }

        //-----------------------------------------------------------------

        [NonSerialized] private static Log Log = new Log();

        //-----------------------------------------------------------------

        private class PlaylistKeyComparer : IComparer
        {
            #region IComparer Implementation

            public int Compare(object x, object y)
            {
                return Compare(x as IMusicPlaylist, y as IMusicPlaylist);
            }

            //-------------------------------------------------------------

            public int Compare(IMusicPlaylist x, IMusicPlaylist y)
            {
                // Negating the comparison puts higher keys first.
                return -(x.Key.CompareTo(y.Key));
            }

            #endregion IComparer Implementation
        }

        //-----------------------------------------------------------------

        private Hashtable m_keyIndex;

        #endregion Private members
    }
}
