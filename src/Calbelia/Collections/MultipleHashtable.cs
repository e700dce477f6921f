using System.Collections;

namespace Calbelia.Collections
{
	/// <summary>
	/// A hashtable holding several values per key, in the order they were added; a key goes away
	/// with its last value.
	/// </summary>
	public class MultipleHashtable
	{
		private readonly Hashtable m_table = new Hashtable();

		public void Add(object key, object value)
		{
			ArrayList values = m_table[key] as ArrayList;
			if (values == null)
			{
				values = new ArrayList();
				m_table[key] = values;
			}
			values.Add(value);
		}

		/// <summary>The number of keys.</summary>
		public int Count { get { return m_table.Count; } }

		public ICollection Keys { get { return m_table.Keys; } }

		/// <summary>The values of the key, or an empty array.</summary>
		public object[] this[object key]
		{
			get
			{
				ArrayList values = m_table[key] as ArrayList;
				return values == null ? new object[0] : values.ToArray();
			}
		}

		public void RemoveAt(object key, int index)
		{
			ArrayList values = (ArrayList)m_table[key];
			values.RemoveAt(index);
			if (values.Count == 0)
				m_table.Remove(key);
		}
	}
}
