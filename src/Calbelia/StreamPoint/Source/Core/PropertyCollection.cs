/*
 * Serializable string-to-string property table backed by an OrderedDictionary, so keys, values and
 * ToString all follow insertion order; Keys and Values return fresh arrays on each read.
 */
using System;
using System.Collections;
using System.Text;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// PropertyCollection
	//--------------------------------------------------------------------------------
    [Serializable]
	public class PropertyCollection : IPropertyCollection
	{
		// Methods
		//-------------------------------
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("[Properties ");
			// For a = 1 and b = 2 this yields "[Properties [a = 1] [b = 2] ]", with a space before
			// the closing bracket.
			foreach (string key in Keys)
				sb.AppendFormat("[{0} = {1}] ", key, this[key]);
			sb.Append("]");
			return sb.ToString();
		}
		public void Clear()
		{
			m_properties.Clear();
		}
		public void Add(string key, string val)
		{
			// A duplicate key throws ArgumentException from the dictionary, whereas the indexer setter
			// overwrites the existing value.
			m_properties.Add(key, val);
		}

		// Properties
		//-------------------------------
		public int Count
		{
			get{ return m_properties.Count; }
		}
		public string this[string key]
		{
			// An absent key reads as null; setting an absent key appends it, while setting an
			// existing one replaces the value in place.
			get{ return m_properties[key] as string; }
			set{ m_properties[key] = value; }
		}
		public string[] Keys
		{
			get
			{
				string[] keys = new string[m_properties.Keys.Count];
				m_properties.Keys.CopyTo(keys, 0);
				return keys;
			}
		}
		public string[] Values
		{
			get
			{
				// Values and Keys share one order, so Values[i] belongs to Keys[i] while the
				// collection is unchanged between the two reads.
				string[] values = new string[m_properties.Values.Count];
				m_properties.Values.CopyTo(values, 0);
				return values;
			}
		}

		// Data members
		//-------------------------------
		System.Collections.Specialized.OrderedDictionary m_properties; // string propertyName, string propertyValue, in insertion order

		// Construction
		//-------------------------------
		public PropertyCollection()
		{
			m_properties = new System.Collections.Specialized.OrderedDictionary();
		}
	}
}
