/*
 * Base item that pairs a handle with a table of string properties, plus helpers that treat null or
 * empty text as missing and substitute a default for it.
 */
using System.Collections.Specialized;

using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// ItemBase
	//--------------------------------------------------------------------------------
	public abstract class ItemBase : IItem
	{
		// Properties
		//-------------------------------
		public IHandle Handle
		{
			get{ return m_handle; }
			set{ m_handle = value; }
		}
		public virtual string this[string propertyName]
		{
			// StringDictionary stores keys in lower case, so property names match regardless of
			// case, and an absent name reads as null.
			get{ return m_properties[propertyName]; }
			set{ m_properties[propertyName] = value; }
		}

		// Methods
		//-------------------------------
		protected bool ContainsInfo(string info, string defaultInfo)
		{
			// For example, info "Unknown" with default "Unknown" gives false, as does null or
			// empty info.
			return ContainsInfo(info) && info != defaultInfo;
		}
		protected bool ContainsInfo(string info)
		{
			return info != null && info.Length > 0;
		}
		protected string NewInfo(string info, string defaultInfo)
		{
			// Null or empty info returns defaultInfo.
			if (! ContainsInfo(info))
				return defaultInfo;
			return info;
		}

		// Data members
		//-------------------------------
		protected IHandle m_handle;
		StringDictionary m_properties;

		// Construction
		//-------------------------------
		protected ItemBase()
		{
			m_properties = new StringDictionary();
		}
		public ItemBase(IHandle handle) : this()
		{
			m_handle = handle;
		}
	}
}
