/*
 * Declares a cancelable, enumerable radio collection with index and key lookup, add, merge and
 * remove, but no equivalence lookups or unmerge.
 */
using Calbelia.StreamPoint.Base;
using System.Collections;
using System.Collections.Generic;

namespace Calbelia.StreamPoint.Source.Music.Core {
    public interface IRadioCollection : IItemCollection, IEnumerable, ICancelable {
        IEnumerable SortedByKey { get; }

        IRadio this[int index] { get; }

        bool Contains(IRadio radio);

        IRadio Find(IRadio radio);

        IRadio Find(int key);

        void Clear();

        void Add(IRadio radio);

        void AddRange(IRadioCollection radios);

        void AddRange(IRadio[] radios);

        /// <summary>
        /// Returns int, and MergeRange int arrays, unlike the void Add methods.
        /// </summary>
        int Merge(IRadio radio);

        int[] MergeRange(IRadioCollection radios);

        int[] MergeRange(IRadio[] radios);

        void Remove(IRadio radio);
    }
}
