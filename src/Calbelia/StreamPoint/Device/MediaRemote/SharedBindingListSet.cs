/*
 * Shared binding lists carry an id and report themselves as not private; the set keeps them in a
 * hashtable keyed by that id.
 */
using System;
using System.Collections;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal sealed class SharedBindingList : BindingList, ISharedBindingList
	{
		private string m_id;

		private SharedBindingList() : base()
		{
		}

		public SharedBindingList(string id) : base()
		{
			m_id = id;
		}

		public SharedBindingList(string id, IBindingList nextBindingList)
			: base(nextBindingList)
		{
			m_id = id;
		}

		#region IBindingList Members

		public override bool IsPrivate
		{
			get
			{
				return (false);
			}
		}

		#endregion

		#region ISharedBindingList Members

		public string Id
		{
			get
			{
				return (m_id);
			}
		}

		#endregion
	}

	internal sealed class SharedBindingListSet : ISharedBindingListSet
	{
		private Hashtable m_bindingLists;
		
		private Hashtable BindingLists
		{
			get
			{
				// The hashtable is created on first access, so an unused set allocates nothing.
				return (m_bindingLists ?? (m_bindingLists = new Hashtable()));
			}
		}

		public SharedBindingListSet()
		{
		}

		#region ISharedBindingListSet Members

		public IEnumerator GetEnumerator()
		{
			// Enumerates hashtable entries, so each item is a DictionaryEntry with the id as key
			// and the list as value.
			return (BindingLists.GetEnumerator());
		}

		public int Count
		{
			get
			{
				return (BindingLists.Count);
			}
		}

		public ISharedBindingList this[string id]
		{
			get
			{
				// Returns null when no list has that id.
				return (BindingLists[id] as ISharedBindingList);
			}
		}

		public bool Contains(ISharedBindingList bindingList)
		{
			return (this.Contains(bindingList.Id));
		}

		public bool Contains(string id)
		{
			return (BindingLists.ContainsKey(id));
		}

		public void Add(ISharedBindingList bindingList)
		{
			// Throws if a list with the same id is already in the set.
			BindingLists.Add(bindingList.Id, bindingList);
		}
		public void Remove(string id)
		{
			BindingLists.Remove(id);
		}

		public void Clear()
		{
			BindingLists.Clear();
		}

		#endregion
	}
}
