/*
 * Tracks dynamic menu groups, each identified by its parent menu id and group id and carrying a
 * changeable active branch. The list stores groups in a hashtable keyed by BuildKey, so lookups,
 * Contains, Add and Remove all go through the same "menu/group" string.
 */
using System;
using System.Collections;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// Summary description for DynamicMenuGroup.
	/// </summary>
	public class DynamicMenuGroup
	{
		private string m_parentMenuId;
		private string m_groupId;
		private string m_activeBranch;

		public DynamicMenuGroup(string parentMenuId, string groupId, string activeBranch)
		{
			m_parentMenuId = parentMenuId;
			m_groupId = groupId;
			m_activeBranch = activeBranch;
		}

		public override string ToString() {
			return (string.Format("[DynamicMenuGroup: ParentMenuId={0}, GroupId={1}, ActiveBranch={2}]", this.ParentMenuId, this.GroupId, this.ActiveBranch));
		}

		public string ParentMenuId
		{
			get {
				return (m_parentMenuId);
			}
		}

		public string GroupId
		{
			get {
				return (m_groupId);
			}
		}

		public string Key
		{
			get {
				return (DynamicMenuGroup.BuildKey(this.ParentMenuId, this.GroupId));
			}
		}

		public string ActiveBranch
		{
			get
			{
				return (m_activeBranch);
			}
			set
			{
				// The active branch is not part of the key, so changing it leaves the group under
				// the same key in the list.
				m_activeBranch = value;
			}
		}

		internal static string BuildKey(string menuId, string groupId)
		{
			// For menu "Main" and group "Audio", the key is "Main/Audio".
			return (string.Format("{0}/{1}", menuId, groupId));
		}
	}


	internal class DynamicMenuGroupList : IDynamicMenuGroupList
	{
		private Hashtable m_dynamicMenuGroups;

		public DynamicMenuGroupList()
		{
			m_dynamicMenuGroups = new Hashtable();
		}

		/// <summary>
		/// Enumerates the stored groups in hashtable order, not insertion order.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return (m_dynamicMenuGroups.Values.GetEnumerator());
		}

		public int Count
		{
			get
			{
				return (m_dynamicMenuGroups.Count);
			}
		}

		public bool Contains(DynamicMenuGroup dynamicMenuGroup)
		{
			return (m_dynamicMenuGroups.ContainsKey(dynamicMenuGroup.Key));
		}

		public bool Contains(string menuId, string groupId)
		{
			return (m_dynamicMenuGroups.ContainsKey(DynamicMenuGroup.BuildKey(menuId, groupId)));
		}

		public IDynamicMenuGroupList GetItems(string menuId)
		{
			// Returns a new list holding the same group objects whose parent menu matches, so a
			// change to a group's active branch shows in both lists.
			IDynamicMenuGroupList dynamicMenuGroups = new DynamicMenuGroupList();
			foreach (DynamicMenuGroup dynamicMenuGroup in this)
			{
				if (dynamicMenuGroup.ParentMenuId == menuId)
				{
					dynamicMenuGroups.Add(dynamicMenuGroup);
				}
			}
			return (dynamicMenuGroups);
		}

		public DynamicMenuGroup GetItem(string menuId, string groupId)
		{
			// Returns null when no group is stored under that key.
			return (m_dynamicMenuGroups[DynamicMenuGroup.BuildKey(menuId, groupId)] as DynamicMenuGroup);
		}

		public void Add(DynamicMenuGroup dynamicMenuGroup)
		{
			// Hashtable.Add throws if a group with the same menu id and group id is already
			// present.
			m_dynamicMenuGroups.Add(dynamicMenuGroup.Key, dynamicMenuGroup);
		}

		public void Remove(DynamicMenuGroup dynamicMenuGroup)
		{
			// Removing an absent key does nothing.
			m_dynamicMenuGroups.Remove(dynamicMenuGroup.Key);
		}

		public void Clear()
		{
			m_dynamicMenuGroups.Clear();
		}
	}
}
