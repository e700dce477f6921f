using System;
using System.Collections;
using System.Xml.Serialization;

using Calbelia.StreamPoint.Source.Core;


namespace Calbelia.StreamPoint.Source.Music.Core
{
    /// <summary>
    /// Represents a collection of IRadio.
    /// </summary>
    public class RadioCollection : ItemCollection, IRadioCollection
    {
         #region Constructors

        /// <summary>
        /// Creates an empty RadioCollection instance.
        /// </summary>
        public RadioCollection() : 
            base()
        {
            // Only a key index is kept; url lookups scan the list.
            m_keyIndex = new Hashtable();
        }
         #endregion
        
        
        
        #region Public methods for the IRadioCollection interface



        // SortedByKey
 
        /// <summary>
        /// Returns a collection of IRadio ordered by Key, in descending order.
        /// </summary>
        public IEnumerable SortedByKey
        {
            get
            { 
                ArrayList sorted = new ArrayList(m_items);
                
                // The order is descending by key, highest first.
                sorted.Sort(new RadioKeyComparer());
                
                return sorted;
            }
        }


        // Indexer

    	/// <summary>
        /// Gets the Radio instance at the specified index.
    	/// </summary>
        public IRadio this[int index]
        {
            get
            { 
                // Valid indexes run from 0 to Count - 1; none are valid on an empty collection.
                Diagnostics.DesignByContract.Require.InRange(index, "index", 0, Count - 1);

                return m_items[index] as IRadio;
            }
        }
        

        /// <summary>
        /// Returns true if the collection contains the specified radio, false otherwise.
        /// </summary>
        public bool Contains(IRadio radio)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radio);
            
            // Uses the list's Equals, so a different instance with the same source and url also
            // counts as contained.
            return m_items.Contains(radio);
        }


        /// <summary>
        /// Returns the IRadio from this collection, which has the same url and source 
        /// 'as' the specified IRadio.
        /// </summary>
        public IRadio Find(IRadio radio)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radio);
            
            foreach (IRadio item in m_items)
            {
                // A linear scan by source and url; the first match found wins.
                if (radio.Equals(item))
                {
                    return item;
                }
           }
            
            return null;
        }


        /// <summary>
        /// Looks up the collection for a radio with the speecified key.
        /// Returns null if not found.
        /// </summary>
        public IRadio Find(int key)
        {
            // Keys are boxed in a Hashtable, so several stations keyed -1 share one entry, the
            // last one added.
            return m_keyIndex[key] as IRadio;
        }


        /// <summary>
        /// Removes all elements from this collection.
        /// </summary>
        public void Clear()
        {
            m_items.Clear();
            m_keyIndex.Clear();
        }


        /// <summary>
        /// Adds the specified IRadio instance to this collection.
        /// </summary>
        public void Add(IRadio radio)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radio);

            CheckCancellation();

            m_items.Add(radio);

            // Adding a second station with an existing key replaces the first in the key index
            // only.
            m_keyIndex[radio.Key] = radio;
        }


        /// <summary>
        /// Adds the specified set of radio stations to this collection. Use this method to update the collection.
        /// After the call completes, all items in the specified set are guaranteed to be included in the collection.
        /// </summary>
        public void AddRange(IRadioCollection radios)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radios);
            
            foreach (IRadio radio in radios)
            {
                this.Add(radio);
            }
        }


        /// <summary>
        /// Overload, adds a range of IRadio instances to this collection.
        /// </summary>
        public void AddRange(IRadio[] radios)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radios);
            
            foreach (IRadio radio in radios)
            {
                this.Add(radio);
            }
        }


        /// <summary>
        /// Adds a radio station to this collection. If the specified radio is not unique (different) relative to the items
        /// in the collection, then the collection is search for a matching radio, and the matching radio
        /// is then merged with the specified radio (the old radio is updated with the information from the new
        /// radio). In effect, only unique radios are added to the collection, existing (matching) radios are updated
        /// using the new information. After the call completes, the radio specified is guaranteed to be contained
        /// in the collection.
        /// Returns the key of a radio already in the collection and updated (merged) because of the newly added one.
        /// Returns -1 if the radio added to the collection (since there was no other radio with the same url).
        /// </summary>
        public int Merge(IRadio radio)
        {
            IRadio file = this.Find(radio);
            if (file != null)
            {
                // Returns the existing station's key, or -1 when the station was new.
                file.Merge(radio);

                return file.Key;
            }
            
            // No radio with the same url found in the list so add it.
            Add(radio);
            
            return -1;
        }


        /// <summary>
        /// Adds a collection of IRadio to this collection. The merge algorithm is applied to each radio
        /// included in the set. After the call completes, all radio in the set will have been merged into the collection.
        /// Returns an array containing the keys of the IRadio merged into this collection.
        /// </summary>
        public int[] MergeRange(IRadioCollection radios)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radios);

            return DoMergeRange(radios);
        }


        /// <summary>
        /// Adds an array of IRadio to this collection. The merge algorithm is applied to each radio
        /// included in the set. After the call completes, all radio in the set will have been merged into the collection.
        /// Returns an array containing the keys of the IRadio merged into this collection.
        /// </summary>
        public int[] MergeRange(IRadio[] radios)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radios);

            return DoMergeRange(radios);
        }

        
        /// <summary>
        /// Removes the specified radio from this collection.
        /// </summary>
        public void Remove(IRadio radio)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(radio);
            // Unlike track removal, removing a station that is not present throws
            // InexistentItemException.
            Diagnostics.DesignByContract.Require.IsTrue(Contains(radio), 
                String.Format("Radio : '{0}, {1}' does not exist", radio.Name, radio.Source), 
                typeof(InexistentItemException));

            m_items.Remove(radio);
            
            m_keyIndex.Remove(radio.Key);
        }

        #endregion



        #region Private methods

        // DoMergeRange
        private int[] DoMergeRange(IEnumerable radios)
        {
            ArrayList list = new ArrayList();

            int value;

            foreach (IRadio radio in radios)
            {
                value = this.Merge(radio);

                // Each updated key is reported once; new stations return -1 and are left out.
                if (value != -1 && !list.Contains(value))
                {
                    list.Add(value);
                }
            }

            return list.ToArray(typeof(int)) as int[];
        }

        #endregion



        #region Private fields



        // Key
        private Hashtable m_keyIndex;


        #endregion



        #region Inner classes        
        
        
        /// <summary>
        /// Compares radios by key, in descending order.
        /// </summary>
        private class RadioKeyComparer : IComparer 
        {
            int IComparer.Compare(object x, object y) 
            {
                return this.Compare(x as IRadio, y as IRadio);
            }


            public int Compare(IRadio x, IRadio y) 
            {
                return -x.Key.CompareTo(y.Key);
            }
        }
        
        
        #endregion
    }
}
