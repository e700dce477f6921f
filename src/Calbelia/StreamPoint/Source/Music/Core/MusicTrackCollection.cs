using System;
using System.Collections;
using System.Xml.Serialization;

using Calbelia.StreamPoint.Source.Core;


namespace Calbelia.StreamPoint.Source.Music.Core
{
    /// <summary>
    /// Represents a collection of unique music tracks.
    /// </summary>
    public class MusicTrackCollection : ItemCollection, IMusicTrackCollection
    {
        #region Constructors


        /// <summary>
        /// Creates an empty MusicTrackCollection instance.
        /// </summary>
        public MusicTrackCollection() :
            base()
        {
            // Tracks are indexed twice: by normalized url for merging, and by key for lookups.
            m_urlIndex = new Hashtable();
            m_keyIndex = new Hashtable();
        }
        
        #endregion



        #region Public methods


        /// <summary>
        /// Indicates whether the specified object is equal to this.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Two collections are equal when they hold the same number of tracks and every track
            // is found by url in this collection.
            return this.Equals(obj as IMusicTrackCollection);
        }


        /// <summary>
        /// Indicates whether the specified IMusicTrackCollection instance is equal to this.
        /// </summary>
        public bool Equals(IMusicTrackCollection tracks)
        {
            if (Object.ReferenceEquals(tracks, null))
            {
                return false;
            }
            
            if (this.Count != tracks.Count)
            {
                return false;
            }
            
            foreach (IMusicTrack track in tracks)
            {
                if (!this.Contains(track))
                {
                    return false;
                }
            }
            
            return true;
        }


        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        #endregion



        #region Public methods for the IMusicTrackCollection interface



        // SortedByKey
 
        /// <summary>
        /// Returns a collection of music tracks sorted by the Key property.
        /// </summary>
        public IEnumerable SortedByKey
        {
            get
            {
                // Each call copies and sorts the whole list, so the cost is paid again on every
                // read.
                Log.StartTimer("MusicTrackCollection.SortedByKey", "");

                ArrayList sorted = new ArrayList(m_items);

                // The order is descending, highest key first.
                sorted.Sort(new TrackKeyComparer());
                
                Log.ShowTimer("MusicTrackCollection.SortedByKey", "");
                
                return sorted;
            }
        }


   		// Indexer

    	/// <summary>
        /// Gets the music track at the specified index.
    	/// </summary>
        public IMusicTrack this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; on an empty collection no index is valid.
                Diagnostics.DesignByContract.Assert.InRange(index, "index", 0, Count - 1);

                return m_items[index] as IMusicTrack;
            }
        }


        /// <summary>
        /// Returns true if the collection contains the specified music track, false otherwise.  
        /// </summary>
        public bool Contains(IMusicTrack track)
        {
            return (Find(track) != null);
        }


        /// <summary>
        /// Searches the collection for the specified track using the track's normalized url
        /// as the search key. Returns the track if found, otherwise returns null.
        /// </summary>
        public IMusicTrack Find(IMusicTrack track)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(track);

            // Looks up by url only; a track with the same url but a different key still matches.
            return m_urlIndex[track.NormalizedUrl] as IMusicTrack;
        }
        

        /// <summary>
        /// Looks up the collection for a track with the specified key. Returns null if not found.
        /// </summary>
        public IMusicTrack Find(int key)
        {
            // Keys are boxed in a Hashtable, so Find(-1) returns the last track added with the
            // default key.
            return m_keyIndex[key] as IMusicTrack;
        }


        /// <summary>
        /// Returns true if the collection contains the specified music track but with a different key and different 
        /// source, false otherwise. This method exposes a broader search criteria over the Contains(IMusicTrack) method.  
        /// </summary>
        public bool ContainsEquivalent(IMusicTrack track)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(track);
            
            return this.FindEquivalent(track) != null;
        }


        /// <summary>
        /// Searches the collection for the specified equivalent track. Returns null if the item
        /// is not found. Equivalence criteria is defined in the track's Equivalent method.
        /// </summary>
        public IMusicTrack FindEquivalent(IMusicTrack track)
        {
            Diagnostics.DesignByContract.Require.IsNotNull(track);

            // A linear scan, and the first equivalent track found is the one returned.
            foreach (IMusicTrack item in m_items)
            {
                if (track.Equivalent(item))
                {
                    return item;
                }
            }
            
            return null;
        }        


        /// <summary>
        /// Returns an array of IMusicTrack containing the elements of the collection.
        /// </summary>        
        public IMusicTrack[] ToArray()
        {
            return m_items.ToArray(typeof (IMusicTrack)) as IMusicTrack[];
        }
        
        
        /// <summary>
        /// Removes all elements from this collection.
        /// </summary>
        public void Clear()
        {
            m_items.Clear();

            m_urlIndex.Clear();
            
            m_keyIndex.Clear();
        }


        /// <summary>
        /// Adds the specified music track to this collection. Two tracks are considered unique (different) if they
        /// have different source urls. This means that two tracks may have the same name, artist, album, 
        /// genre, but are different (not equal) because they have different urls.
        /// </summary>        
        public void Add(IMusicTrack track)
        {
            CheckCancellation();

            // No duplicate check is made: a second track with the same url is added to the list
            // and replaces the first in both indexes.
            m_items.Add(track);
            
            m_urlIndex[track.NormalizedUrl] = track;
            
            m_keyIndex[track.Key] = track;
        }


        /// <summary>
        /// Adds the specified set of tracks to this collection. After the call completes, all tracks
        /// in the set are guaranteed to be included in the collection.
        /// </summary>
        public void AddRange(IMusicTrackCollection tracks)
        {
            foreach (IMusicTrack track in tracks)
            {
                Add(track);
            }
        }


        /// <summary>
        /// Adds the specified set of tracks to this collection. After the call completes, all tracks 
        /// in the set are guaranteed to be included in the collection.
        /// </summary>
        public void AddRange(IMusicTrack[] tracks)
        {
            foreach (IMusicTrack track in tracks)
            {
                Add(track);
            }
        }

        
        /// <summary>
        /// Adds a track to this collection. If the specified track is not unique (different) relative to the items
        /// in the collection, then the collection is search for a matching track, and the matching track
        /// is then merged with the specified track (the old track is updated with the information from the new
        /// track). In effect, only unique tracks are added to the collection, existing (matching) tracks are updated
        /// using the new information. After the call completes, the track specified is guaranteed to be contained
        /// in the collection.
        /// </summary>  
        public int Merge(IMusicTrack track)
        {
            // Matching is by url only; equivalent tracks that have different urls are added as
            // separate tracks.
            IMusicTrack file = this.Find(track);
            if (file != null)
            {
                file.Merge(track);

                // Returns the existing track's key, or -1 when the track was new, so callers can
                // tell an update from an insert.
                return file.Key;
            }

            Add(track);

            return -1;
        }


        /// <summary>
        /// Adds a set of tracks to this collection. The merge algorithm is applied to each track
        /// included in the collection (called tracks). After the call completes, all track in the
        /// set will have been merged into the collection.
        /// Returns an array containing the keys of the IMusicTrack merged into this collection.
        /// </summary>  
        public int[] MergeRange(IMusicTrackCollection tracks)
        {
            return DoMergeRange(tracks);
        }


        /// <summary>
        /// Adds a set of tracks to this collection. The merge algorithm is applied to each track
        /// included in the collection (called tracks). After the call completes, all track in the
        /// set will have been merged into the collection.
        /// Returns an array containing the keys of the IMusicTrack merged into this collection.
        /// </summary>  
        public int[] MergeRange(IMusicTrack[] tracks)
        {
            return DoMergeRange(tracks);
        }
        
        
        /// <summary>
        /// Removes the specified track from this collection.
        /// </summary>
        public void Remove(IMusicTrack track)
        {
            m_items.Remove(track);

            // Removal goes by the given track's url and key, so it must match the stored one for
            // all three structures to stay in step.
            m_urlIndex.Remove(track.NormalizedUrl);
        
            m_keyIndex.Remove(track.Key);
        }


        /// <summary>
        /// Removes the specified source from the matching track of this collection. If no other source uses the track, 
        /// then it is removed from the collection. The track is identified using the normalized url.
        /// </summary>
        public void Unmerge(IMusicTrack track, string applicationId)
        {
            // Find returns null when no track has this url; then there is nothing to unmerge.
            IMusicTrack oldTrack = Find(track);
            if (oldTrack == null)
            {
                return;
            }

            oldTrack.RemoveSource(applicationId);

            // The track is dropped only once no source mark remains.
            if (oldTrack.Source.Length == 0)
            {
                Remove(oldTrack);
            }
        }
        
        


        #endregion

        
        
        #region Private methods



        // DoMergeRange
        private int[] DoMergeRange(IEnumerable tracks)
        {
            Log.StartTimer("DoMergeRange", "");

            ArrayList list = new ArrayList();

            int value;
            
            foreach (IMusicTrack track in tracks)
            {
                value = this.Merge(track);

                // Only updated tracks are reported, each key at most once; new tracks return -1
                // and are left out.
                if (value != -1 && !list.Contains(value))
                {
                    list.Add(value);
                }
            }
            
            Log.ShowTimer("DoMergeRange", "");

            return list.ToArray(typeof(int)) as int[];
        }


        #endregion



        #region Private members



        // Log
        [NonSerialized]
        private static Diagnostics.Log.Log Log = new Diagnostics.Log.Log();


        #endregion
        
        
        #region Private fields



        // Index
        private Hashtable m_urlIndex;
        
        private Hashtable m_keyIndex;


        #endregion



        #region Inner classes
        
        
        /// <summary>
        /// Compares music tracks by key, in descending order.
        /// </summary>
        private class TrackKeyComparer : IComparer 
        {
            public TrackKeyComparer()
            {
            }
            
            
            int IComparer.Compare(object x, object y) 
            {
                // Both items must be tracks; any other object makes the cast return null.
                return this.Compare(x as IMusicTrack, y as IMusicTrack);
            }


            public int Compare(IMusicTrack x, IMusicTrack y) 
            {
                // Negating the comparison sorts keys descending, e.g. 7, 3, 1.
                return -x.Key.CompareTo(y.Key);
            }
        }
        
        
        #endregion
    }
}
