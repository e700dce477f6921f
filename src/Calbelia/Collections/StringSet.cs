/*
 * Holds unique strings sorted by ordinal comparison, so enumeration, CopyTo and ToString give them
 * in that order. Clone, Intersection and Union work on fresh copies and leave their operands
 * unchanged. Combine builds every joined string across a list of sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.Collections
{
	/// <summary>
	/// A set of strings kept in sorted order, with union, intersection and combination
	/// (every concatenation of one string of each set).
	/// </summary>
	[Serializable]
	public class StringSet : ICollection
	{
		/// <summary>
		/// Ordinal order compares character codes, so "B" comes before "a". Set replaces this field
		/// with a copy, so two sets never share it.
		/// </summary>
		private SortedSet<string> m_items = new SortedSet<string>(StringComparer.Ordinal);

		public int Count { get { return m_items.Count; } }

		public bool IsSynchronized { get { return false; } }

		public object SyncRoot { get { return this; } }

		public void Add(string item) { m_items.Add(item); }

		public void AddRange(IEnumerable<string> items) { m_items.UnionWith(items); }

		public void Remove(string item)
		{
			// Contains is false for null, so removing null or an absent string breaks the
			// precondition and throws PreconditionException.
			Require.IsTrue(Contains(item), string.Format("'{0}' is not in the set", item));
			m_items.Remove(item);
		}

		public bool Contains(string item) { return item != null && m_items.Contains(item); }

		public void Clear() { m_items.Clear(); }

		/// <summary>Replaces the contents with those of another set.</summary>
		public void Set(StringSet other)
		{
			m_items = new SortedSet<string>(other.m_items, StringComparer.Ordinal);
		}

		public StringSet Clone()
		{
			StringSet clone = new StringSet();
			clone.Set(this);
			return clone;
		}

		public StringSet Intersection(StringSet other)
		{
			StringSet result = Clone();
			result.m_items.IntersectWith(other.m_items);
			return result;
		}

		public static StringSet Union(StringSet first, StringSet second)
		{
			StringSet result = first.Clone();
			result.m_items.UnionWith(second.m_items);
			return result;
		}

		/// <summary>Each string of the first set, followed by the separator and each string of the next, and so on.</summary>
		public static StringSet Combine(StringSet[] sets, string separator)
		{
			StringSet result = new StringSet();
			// The result starts as one empty string so the first pass has a head. At i == 0 that
			// head is dropped, so no leading separator appears. With {a, b}, {x} and "." the
			// result is {a.x, b.x}. An empty array gives {""}, and any empty set gives an empty
			// result.
			result.Add("");
			for (int i = 0; i < sets.Length; i++)
			{
				StringSet next = new StringSet();
				foreach (string head in result.m_items)
					foreach (string tail in sets[i].m_items)
						next.Add(i == 0 ? tail : head + separator + tail);
				result = next;
			}
			return result;
		}

		public void CopyTo(Array array, int index) { ((ICollection)new List<string>(m_items)).CopyTo(array, index); }

		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

		public override bool Equals(object obj)
		{
			StringSet other = obj as StringSet;
			return other != null && m_items.SetEquals(other.m_items);
		}

		/// <summary>
		/// Equal sets hold as many strings, so Count agrees with Equals.
		/// </summary>
		public override int GetHashCode() { return Count; }

		public static bool operator ==(StringSet left, StringSet right)
		{
			return object.ReferenceEquals(left, null) ? object.ReferenceEquals(right, null) : left.Equals(right);
		}

		public static bool operator !=(StringSet left, StringSet right) { return !(left == right); }

		public override string ToString() { return string.Join(", ", m_items); }
	}
}
