using System;
using System.Collections;
using System.Text;

namespace Calbelia.Collections
{
	/// <summary>
	/// A set of objects: each element once, in the order of its first addition. Two sets are
	/// equal when they hold the same elements, in any order.
	/// </summary>
	[Serializable]
	public class Set : IEnumerable, IEquatable<Set>
	{
		private ArrayList m_items = new ArrayList();
		private Hashtable m_index = new Hashtable();

		public Set()
		{
		}

		public int Count { get { return m_items.Count; } }

		/// <summary>
		/// Adds an element; adding a <see cref="Set"/> or a collection (such as a list of pages)
		/// adds each of its elements.
		/// </summary>
		public void Add(object item)
		{
			Set other = item as Set;
			if (other != null)
			{
				foreach (object element in other.ToArray())
					Add(element);
				return;
			}
			ICollection collection = item as ICollection;
			if (collection != null)
			{
				foreach (object element in collection)
					Add(element);
				return;
			}
			if (m_index.ContainsKey(item))
				return;
			m_index[item] = null;
			m_items.Add(item);
		}

		public void Remove(object item)
		{
			if (!m_index.ContainsKey(item))
				return;
			m_index.Remove(item);
			m_items.Remove(item);
		}

		public bool Contains(object item) { return item != null && m_index.ContainsKey(item); }

		public void Clear()
		{
			m_items.Clear();
			m_index.Clear();
		}

		public object[] ToArray() { return m_items.ToArray(); }

		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

		public override bool Equals(object obj)
		{
			return Equals(obj as Set);
		}

		public bool Equals(Set other)
		{
			if (other == null || other.Count != Count)
				return false;
			foreach (object item in m_items)
				if (!other.Contains(item))
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			int hash = 0;
			foreach (object item in m_items)
				hash ^= item.GetHashCode();
			return hash;
		}

		public static bool operator ==(Set left, Set right)
		{
			return object.ReferenceEquals(left, null) ? object.ReferenceEquals(right, null) : left.Equals(right);
		}

		public static bool operator !=(Set left, Set right) { return !(left == right); }

		public override string ToString()
		{
			StringBuilder text = new StringBuilder("{");
			for (int i = 0; i < m_items.Count; i++)
			{
				if (i > 0) text.Append(", ");
				text.Append(m_items[i]);
			}
			return text.Append('}').ToString();
		}
	}
}
