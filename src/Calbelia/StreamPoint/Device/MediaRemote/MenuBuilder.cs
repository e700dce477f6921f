/*
 * Keeps per-id build records: each MenuBuildInfo pairs an id and an XmlVarNode, both fixed at
 * construction, with a menu that can be replaced later, and MenuBuildInfoCollection stores these
 * records in a Hashtable keyed by id.
 */
using System;
using System.Collections;
using Calbelia.Menu;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Device             = Calbelia.StreamPoint.Device;
using Vmm                = Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal class MenuBuildInfo : IMenuBuildInfo
	{
		#region Constructors
		public MenuBuildInfo(string id, IMenuBase menu, XmlVarNode node)
		{
			m_id    = id;
			m_menu  = menu;
			m_node  = node;
		}
		#endregion

		#region Property methods
		public string Id
		{
			get { return m_id; }
		}

		public IMenuBase Menu
		{
			get { return m_menu; }
			set { m_menu = value; }
		}

		public XmlVarNode Node
		{
			get { return m_node; }
		}
		#endregion

		#region Private members
		String      m_id;
		IMenuBase   m_menu;
		XmlVarNode  m_node;
		#endregion
	}

	internal class MenuBuildInfoCollection : IMenuBuildInfoCollection, IEnumerable
	{
		#region Constructors
		public MenuBuildInfoCollection()
		{
			m_collection = new Hashtable();
		}
		#endregion

		#region IEnumerator members

		/// <summary>
		/// Enumeration yields DictionaryEntry pairs of id and record in no set order, not
		/// IMenuBuildInfo values.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_collection.GetEnumerator();
		}

		#endregion

		#region Public Methods
		public bool Contains(string id)
		{
			return m_collection.ContainsKey(id);
		}

		/// <summary>
		/// Reading a missing id, or a stored value that is not an IMenuBuildInfo, gives null;
		/// assigning to an id already present replaces its record instead of adding a second one.
		/// </summary>
		public IMenuBuildInfo this[string id]
		{
			get
			{
				return m_collection[id] as IMenuBuildInfo;
			}
			set
			{
				m_collection[id] = value;
			}
		}

		/// <summary>
		/// Removing an id that is absent does nothing.
		/// </summary>
		public void Remove(string id)
		{
			m_collection.Remove(id);
		}

		public void Clear()
		{
			m_collection.Clear();
		}
		#endregion

		#region Private members
		private Hashtable m_collection;
		#endregion
	}
}
