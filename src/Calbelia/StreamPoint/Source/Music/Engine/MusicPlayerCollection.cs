/*
 * Stores music players in a hash table keyed by application id. Add rejects null players and
 * duplicate keys and writes the key into the player's Id, and Remove rejects keys that are not
 * present. SortedByPriority returns a fresh copy ordered by ascending Priority, while the indexer
 * and enumeration read the table directly.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;

using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Source;
using Calbelia.StreamPoint.Source.Music.Applications;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Summary description for MediaStreamCollection.
	/// </summary>
	public class MusicPlayerCollection : IMusicPlayerCollection
	{
		#region Extensions
		#endregion Extensions

		#region Class attributes
		#endregion Class attributes

		#region Instance attributes

		private Hashtable m_players;

		#endregion Instance attributes

		#region Constructors, Initialization, Installation

        /// <summary>
		/// Default constructor
		/// </summary>
		public MusicPlayerCollection()
		{
			m_players = new Hashtable();
		}

		#endregion Constructors, Initialization, Installation

        #region IMusicPlayerCollection interface

        #region SortedByPriority

        public IEnumerable SortedByPriority
        {
            get
            {
                // Copying keeps the table unchanged; equal priorities have no fixed order, since
                // ArrayList.Sort is not stable. Example: priorities 2, 0, 1 come out as 0, 1, 2.
                ArrayList listToSort = new ArrayList(m_players.Values);
                listToSort.Sort(new PlayerPriorityComparer());

                return listToSort;
            }
        }

        class PlayerPriorityComparer : IComparer
        {
            #region IComparer Membres

            public int Compare(object x, object y)
            {
                return Compare(x as IMusicPlayer, y as IMusicPlayer);
            }

            #endregion

            #region Membres de IComparer<IMusicApplication>

            public int Compare(IMusicPlayer x, IMusicPlayer y)
            {
                // Add never stores null, so both arguments are set.
                return x.Priority.CompareTo(y.Priority);
            }

            #endregion
        }
        #endregion



        #region this
        /// <summary>
        /// Default indexer
        /// </summary>
        public IMusicPlayer this[MusicApplicationIds key]
        {
            // Gives null when no player is stored under the key.
            get { return m_players[key] as IMusicPlayer; }
        }
        #endregion


        #region Count

        public int Count
        {
            get { return m_players.Count; }
        }
        #endregion

        #region Contains

        public bool Contains(MusicApplicationIds key)
        {
            return m_players.ContainsKey(key);
        }

        public void Clear()
        {
            m_players.Clear();
        }
        #endregion

        #region Add(key,player)

        public void Add(MusicApplicationIds key, IMusicPlayer player)
        {
            Require.IsNotNull(player, "player");

            // Checked before the table is touched, so a duplicate key leaves the existing player
            // and its Id unchanged.
            Require.IsTrue(!Contains(key), String.Format("Player with key : '{0}' already exists", key), typeof(ExistingItemException));

            m_players.Add(key, player);
            // Overwrites whatever Id the player had, so it matches the key it is held under here.
            player.Id = key;
        }
        #endregion

        #region Remove(key)

        public void Remove(MusicApplicationIds key)
        {
            // An absent key throws InexistentItemException instead of being ignored.
            Require.IsTrue(Contains(key), String.Format("Source with key '{0}' does not exist", key), typeof(InexistentItemException));

            m_players.Remove(key);
        }
        #endregion

        #endregion IMusicSourceCollection interface

        #region IEnumerable interface

        /// <summary>
		/// Semi-required method for Foreach enumeration
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			// Enumerates the live values; modifying the collection during a foreach throws
			// InvalidOperationException.
			return m_players.Values.GetEnumerator();
		}
		#endregion IEnumerable interface

    } // class MediaStreamCollection
} //namespace
