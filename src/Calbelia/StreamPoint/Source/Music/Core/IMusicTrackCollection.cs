/*
 * Declares a cancelable, enumerable track collection with index and key lookup, add, merge and
 * remove operations.
 */
using Calbelia.StreamPoint.Base;
using System.Collections;
using System.Collections.Generic;

namespace Calbelia.StreamPoint.Source.Music.Core {
    public interface IMusicTrackCollection : IItemCollection, IEnumerable, ICancelable {
        IEnumerable SortedByKey { get; }

        IMusicTrack this[int index] { get; }

        bool Contains(IMusicTrack track);

        IMusicTrack Find(IMusicTrack track);

        IMusicTrack Find(int key);

        /// <summary>
        /// Equivalence lookups sit beside the identity lookups above, matching
        /// IMusicTrack.Equivalent by name.
        /// </summary>
        bool ContainsEquivalent(IMusicTrack track);

        IMusicTrack FindEquivalent(IMusicTrack track);

        IMusicTrack[] ToArray();

        void Clear();

        void Add(IMusicTrack track);

        void AddRange(IMusicTrackCollection tracks);

        void AddRange(IMusicTrack[] tracks);

        /// <summary>
        /// Merge and MergeRange return int values, unlike the void Add methods.
        /// </summary>
        int Merge(IMusicTrack track);

        int[] MergeRange(IMusicTrackCollection tracks);

        int[] MergeRange(IMusicTrack[] tracks);

        void Remove(IMusicTrack track);

        /// <summary>
        /// Unlike Remove, Unmerge also takes an application id string.
        /// </summary>
        void Unmerge(IMusicTrack track, string applicationId);
    }
}
