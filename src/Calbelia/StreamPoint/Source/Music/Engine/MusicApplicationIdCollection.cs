/*
 * Keeps an ordered list of application ids that mirrors an application-id configuration
 * collection. The constructor copies the ids in the configuration's order, and each Add, Insert,
 * Remove and Clear updates both the list and the configuration and then raises Changed. Count,
 * Contains, the indexers and enumeration read only the local list.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Summary description for StreamIdCollection.
	/// </summary>
	public class MusicApplicationIdCollection : IMusicApplicationIdCollection
	{
		#region Extensions
		#endregion Extensions

		#region Class attributes
		#endregion Class attributes

		#region Instance attributes

		/// <summary>
		/// The ids are copied from it only in the constructor, so changes made to it directly are
		/// not seen by this list.
		/// </summary>
		IApplicationIdConfigurationCollection m_configuration;
		ArrayList m_applicationIds;

		#endregion Instance attributes

		#region Class properties
		#endregion Class properties

		#region Constructors

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="configuration"></param>
		public MusicApplicationIdCollection(IApplicationIdConfigurationCollection configuration)
		{
			Require.IsNotNull(configuration);

			m_configuration = configuration;
			m_applicationIds = new ArrayList();

			foreach(IApplicationIdConfiguration argument in configuration)
			{
				m_applicationIds.Add(argument.Id);
			}
		}
		#endregion Constructors

        #region Membres de IMusicApplicationIdCollection

        #region Count

        public int Count
		{
			get 
			{
				return m_applicationIds.Count;
			}
		}
        #endregion


        #region Contains

        public bool Contains(MusicApplicationIds id)
        {
            return m_applicationIds.Contains(id);
        }
        #endregion

        #region this[int index]
        /// <summary>
		/// Indexer
		/// </summary>
		public MusicApplicationIds this[int index] 
		{
			get 
			{
				// Throws for any index outside 0 to Count-1; with an empty collection that range
				// is 0 to -1, so every index fails.
				Require.InRange(index, "index", 0, Count-1);
				return (MusicApplicationIds) m_applicationIds[index];
			}
		}

		/// <summary>
		/// Linear search that returns the id's position, or -1 when it is absent; e.g. with ids [A,
		/// B], asking for B gives 1.
		/// </summary>
		public int this[MusicApplicationIds id] 
		{
			get 
			{
                for (int i=0; i<m_applicationIds.Count; i++)
				{
					if (this[i] == id)
					{
						return i;
					}
				}

				return -1;
			}
		}
        #endregion


        #region Clear
        public void Clear()
		{
			m_applicationIds.Clear();
            m_configuration.Clear();

            RaiseChanged();
		}
        #endregion Clear

        #region Add
        public void Add(MusicApplicationIds id)
		{
            // A duplicate is rejected with ExistingItemException before either collection changes,
            // so both stay in step.
            Require.IsFalse(Contains(id), String.Format("{0}", id), typeof(ExistingItemException));

			m_configuration.Add(id);
			m_applicationIds.Add(id);

            RaiseChanged();
	    }
        #endregion Add

        #region Insert(MusicApplicationIds id)

        public void Insert(int index, MusicApplicationIds id)
        {
            Require.IsFalse(Contains(id), String.Format("{0}", id), typeof(ExistingItemException));

            // The configuration is updated first; if its Insert throws, the local list is left
            // unchanged.
            m_configuration.Insert(index, id);
            m_applicationIds.Insert(index, id);

            RaiseChanged();
        }
        #endregion Insert(MusicApplicationIds id)

        #region Remove(MusicApplicationIds id)

        public void Remove(MusicApplicationIds id)
        {
            // The id must be present; it is removed from the local list first and then from the
            // configuration.
            Require.IsTrue(Contains(id), String.Format("{0}", id), typeof(InexistentItemException));
            m_applicationIds.Remove(id);
            m_configuration.Remove(id);

            RaiseChanged();
        }
        #endregion Remove(MusicApplicationIds id)

        #region IEnumerable Membres

        public IEnumerator GetEnumerator()
        {
            // ArrayList enumerator; changing the collection during enumeration throws
            // InvalidOperationException.
            return m_applicationIds.GetEnumerator();
        }
        #endregion

        #region Changed

        public event EventHandler Changed;

		protected void RaiseChanged()
		{
			// With no subscribers the event field is null, so it is checked before invoking.
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
        #endregion


        #endregion Membres de IMusicApplicationIdCollection
    } // class StreamCollection
} //namespace
