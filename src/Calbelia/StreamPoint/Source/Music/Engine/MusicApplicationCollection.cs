/*
 * Holds music applications in a hash table and builds other views from it on request. These views
 * are the applications marked available, the applications ordered by their library's aggregation
 * order or by their player's priority, and new player and library collections made from the
 * applications that have one. Each view is a fresh collection or list built on every property
 * read, so changing a returned view does not touch this table, and later changes here do not reach
 * views already returned. Plain enumeration yields the stored applications in the table's own
 * order, which is not sorted.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;

using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// StreamsCollection.
	/// </summary>
	public class MusicApplicationCollection : IMusicApplicationCollection
	{
		#region Class attributes
		#endregion Class attributes

		#region Instance attributes

		/// <summary>
		/// Keys are either strings or MusicApplicationIds values, depending on which Add overload
		/// stored the entry; the indexer and Remove look up enum keys only, so an entry added under
		/// a string key is reachable just through enumeration and the derived views.
		/// </summary>
		private Hashtable m_musicApplications;

		#endregion Instance attributes


        #region Constructors, Initialization, Installation

        /// <summary>
		/// Default constructor
		/// </summary>
		public MusicApplicationCollection()
		{
            m_musicApplications = new Hashtable();
		}

		#endregion Constructors, Initialization, Installation

        #region IMusicApplicationCollection Membres

        #region AvailableApplications

        public IMusicApplicationCollection AvailableApplications
        {
            get
            {
                // A new MusicApplicationCollection, so the filtered result offers the same views;
                // its underlying table rejects a second application with the same Id.
                IMusicApplicationCollection available = new MusicApplicationCollection();

                foreach (IMusicApplication application in m_musicApplications.Values)
                {
                    if (application.Available)
                    {
                        available.Add(application.Id, application);
                    }
                }

                return available;
            }
        }
        #endregion

        #region SortedByLibraryAggregationOrder

        public IEnumerable SortedByLibraryAggregationOrder
       {
            get
            {
                // Sorts a copy of the values so the table is never reordered; ArrayList.Sort is
                // not stable, so applications with equal aggregation order come out in no fixed
                // order.
                ArrayList listToSort = new ArrayList(m_musicApplications.Values);
                listToSort.Sort(new LibraryAggregationOrderComparer());

                return listToSort;
            }
        }

        class LibraryAggregationOrderComparer : IComparer
        {
            #region IComparer Membres

            public int Compare(object x, object y)
            {
                return Compare(x as IMusicApplication, y as IMusicApplication);
            }

            #endregion

            #region Membres de IComparer<IMusicApplication>

            /// <summary>
            /// Applications without a library are placed after all applications that have one.
            /// </summary>
            public int Compare(IMusicApplication x, IMusicApplication y)
            {
                // Example: x has a library and y has none gives -1, so x sorts first; only y has
                // one gives 1; neither has one gives 0.
                if ((x.Library == null) || (y.Library == null))
                {
                    if (x.Library != null)
                    {
                        return -1;
                    }
                    return (y.Library != null) ? 1 : 0;
                }

                // Both libraries exist here, so order follows ascending AggregationOrder, e.g. 1
                // before 3.
                return x.Library.AggregationOrder.CompareTo(y.Library.AggregationOrder);
            }

            #endregion
        }
        #endregion

        #region SortedByPlayerPriority

        public IEnumerable SortedByPlayerPriority
        {
            get
            {
                // Same copy-then-sort as the library view, ordered by ascending player Priority;
                // equal priorities keep no fixed order.
                ArrayList listToSort = new ArrayList(m_musicApplications.Values);
                listToSort.Sort(new PlayerPriorityComparer());

                return listToSort;
            }
        }

        class PlayerPriorityComparer : IComparer
        {
            #region IComparer Membres

            public int Compare(object x, object y)
            {
                return Compare(x as IMusicApplication, y as IMusicApplication);
            }

            #endregion

            #region Membres de IComparer<IMusicApplication>

            /// <summary>
            /// Applications without a player are placed after all applications that have one.
            /// </summary>
            public int Compare(IMusicApplication x, IMusicApplication y)
            {
                // Same placement as the library comparer: an application without a player compares
                // greater than one with a player, and two without players compare equal.
                if ((x.Player == null) || (y.Player == null))
                {
                    if (x.Player != null)
                    {
                        return -1;
                    }
                    return (y.Player != null) ? 1 : 0;
                }

                return x.Player.Priority.CompareTo(y.Player.Priority);
            }

            #endregion
        }
        #endregion

        #region Add/Remove/Count/Clear

        /// <summary>
        /// Add a source in the collection 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="musicApplication"></param>
        public void Add(string key, IMusicApplication musicApplication)
        {
            // Both preconditions throw before the table is touched; Hashtable.Add then throws
            // ArgumentException if the key is already present, so an existing entry is never
            // replaced.
            Require.IsNotEmpty(key);
            Require.IsNotNull(musicApplication);

            m_musicApplications.Add(key, musicApplication); 
        }

        public void Add(MusicApplicationIds key, IMusicApplication musicApplication)
        {
            // Rejects integers cast to the enum that match no named member.
            Require.IsTrue(Enum.IsDefined(typeof(MusicApplicationIds), key));
            Require.IsNotNull(musicApplication);

            m_musicApplications.Add(key, musicApplication); 
        }

        /// <summary>
        /// Remove a source from the collection
        /// </summary>
        /// <param name="key"></param>
        public void Remove(MusicApplicationIds key)
        {
            Require.IsTrue(Enum.IsDefined(typeof(MusicApplicationIds), key));

            // Hashtable.Remove does nothing when the key is absent, so removing a defined id that
            // has no entry is silent.
            m_musicApplications.Remove(key);
        }

        /// <summary>
        /// Element count
        /// </summary>
        public int Count
        {
            get { return m_musicApplications.Count; }
        }

        public void Clear()
        {
            m_musicApplications.Clear();
        }

        #endregion Add/Remove/Count/Clear

        public IMusicApplication this[MusicApplicationIds key]
        {
            get
            {
                Require.IsTrue(Enum.IsDefined(typeof(MusicApplicationIds), key));
                // A defined id with no entry gives null, since the missing Hashtable value is null
                // and the as-cast keeps it null.
                return m_musicApplications[key] as IMusicApplication;
            }
        }

        #region Players

        public IMusicPlayerCollection Players
        {
            get
            {
                // Each player goes in under its application's Id; MusicPlayerCollection.Add throws
                // ExistingItemException on a repeated Id and overwrites the player's Id with that
                // key.
                IMusicPlayerCollection licensedPlayers = new MusicPlayerCollection();

                foreach (IMusicApplication app in m_musicApplications.Values)
                {
                    if (app.Player != null)
                    {
                        licensedPlayers.Add(app.Id, app.Player);
                    }
                }

                return licensedPlayers;
            }
        }
        #endregion

        #region Libraries

        public IMusicLibraryCollection Libraries
        {
            get
            {
                // Each library likewise goes in under its application's Id, and
                // MusicLibraryCollection.Add sets library.Id to that key.
                IMusicLibraryCollection libraries = new MusicLibraryCollection();

                foreach (IMusicApplication source in m_musicApplications.Values)
                {
                    if (source.Library != null)
                    {
                        libraries.Add(source.Id, source.Library);
                    }
                }

                return libraries;
            }
        }
        #endregion

        #region AutomaticLibraries

        public IMusicLibraryCollection AutomaticLibraries
        {
            get
            {
                IMusicLibraryCollection AutomaticLibraries = new MusicLibraryCollection();

                // Builds the full Libraries view first and then filters it, so only applications
                // that have a library whose mode is Automatic remain; every read rebuilds both
                // collections.
                foreach (IMusicLibrary source in Libraries)
                {
                    if (source.AggregationMode == AggregationMode.Automatic)
                    {
                        AutomaticLibraries.Add(source.Id, source);
                    }
                }

                return AutomaticLibraries;
            }
        }
        #endregion

        #region Membres de IEnumerable

        public IEnumerator GetEnumerator()
        {
            // Enumerates the live values, so adding or removing entries during a foreach throws
            // InvalidOperationException on the next step.
            return m_musicApplications.Values.GetEnumerator();
        }
        #endregion

        #endregion IMusicApplicationCollection Membres
    } // class MusicApplicationCollection
} //namespace
