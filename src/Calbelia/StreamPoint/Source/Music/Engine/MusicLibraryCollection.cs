/*
 * Stores music libraries in a hash table keyed by application id. Add rejects null libraries and
 * duplicate keys, then writes the key into the library's Id, and Remove rejects keys that are not
 * present, using the library's own exception types. SortedByAggregationOrder returns a fresh copy
 * ordered by ascending AggregationOrder, while the indexer and plain enumeration read the table
 * directly.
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
	/// Summary description for IMediaStreamCollection.
	/// </summary>
	public class MusicLibraryCollection : IMusicLibraryCollection
	{
		#region Extensions
		#endregion Extensions

		#region Class attributes
		#endregion Class attributes

		#region Instance attributes

		private Hashtable m_libraries;

		#endregion Instance attributes

        #region Constructors, Initialization, Installation

        /// <summary>
		/// Default constructor
		/// </summary>
		public MusicLibraryCollection()
		{
			m_libraries = new Hashtable();
		}

		#endregion Constructors, Initialization, Installation

        #region Membres de IMusicLibraryCollection

        #region SortedByAggregationOrder

        public IEnumerable SortedByAggregationOrder
        {
            get
            {
                // Sorting a copy leaves the table untouched; ArrayList.Sort is not stable, so
                // libraries with equal AggregationOrder come out in no fixed order.
                ArrayList listToSort = new ArrayList(m_libraries.Values);
                listToSort.Sort(new LibraryAggregationOrderComparer());

                return listToSort;
            }
        }

        class LibraryAggregationOrderComparer : IComparer
        {
            #region IComparer Membres

            public int Compare(object x, object y)
            {
                return Compare(x as IMusicLibrary, y as IMusicLibrary);
            }

            #endregion

             #region Membres de IComparer<IMusicLibrary>

            public int Compare(IMusicLibrary x, IMusicLibrary y)
            {
                // Add rejects null libraries, so both arguments are set; e.g. orders 3, 1, 2 come
                // out as 1, 2, 3.
                return x.AggregationOrder.CompareTo(y.AggregationOrder);
            }

            #endregion
        }
        #endregion


        #region this
        public IMusicLibrary this[MusicApplicationIds key]
        {
            // Gives null for a key that has no library.
            get { return m_libraries[key] as IMusicLibrary; }
        }
        #endregion


        #region Count

        public int Count
        {
            get { return m_libraries.Count; }
        }
        #endregion

        #region Contains

        public bool Contains(MusicApplicationIds key)
        {
            return m_libraries.ContainsKey(key);
        }

        public void Clear()
        {
            m_libraries.Clear();
        }
        #endregion

        #region Add(key, library)

        public void Add(MusicApplicationIds key, IMusicLibrary library)
        {
            Require.IsNotNull(library,"library");

            // A second library under the same key throws ExistingItemException rather than
            // replacing the first.
            Require.IsTrue(!Contains(key), String.Format("Library with key : '{0}' already exists", key), typeof(ExistingItemException));

            m_libraries.Add(key, library);
            // The key is written into the library after storing, so a library's Id matches the key
            // it is held under here, whatever Id it came in with.
            library.Id = key;
        }
        #endregion

        #region Remove(key)

        public void Remove(MusicApplicationIds key)
        {
            // Unlike the application collection, removing an absent key throws
            // InexistentItemException.
            Require.IsTrue(Contains(key), String.Format("Source with key '{0}' does not exist", key), typeof(InexistentItemException));

            m_libraries.Remove(key);
        }
        #endregion

         #region Membres de IEnumerable

        public IEnumerator GetEnumerator()
        {
            // Enumerates the live values; modifying the table during a foreach throws
            // InvalidOperationException.
            return m_libraries.Values.GetEnumerator();
        }
        #endregion



        #endregion Membres de IMusicLibraryCollection

    } // class IMediaStreamCollection
} //namespace
