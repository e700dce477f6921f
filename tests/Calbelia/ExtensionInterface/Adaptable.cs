/*
 * An IAdaptable example that returns a new PropertySourceAdapter wrapping itself when asked for
 * IPropertySource, and null for any other type. Name gives back the string passed to the
 * constructor.
 */
using System;

namespace Calbelia.ExtensionInterface
{
	/// <summary>
	/// An adaptable with a Name.
	/// </summary>
	public class Adaptable : IAdaptable
	{
		string m_name = null;

		public Adaptable(string name)
		{
			m_name = name;
		}

		public object GetAdapter(Type adapter)
		{
			// A null adapter type throws a NullReferenceException here, because Equals is called
			// on it.
			if (adapter.Equals(typeof(IPropertySource)))
			{		
				return new PropertySourceAdapter(this);
			}
			return null;
		}

		public string Name
		{
			get{ return m_name; }
		}
	}
}
