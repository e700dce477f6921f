/*
 * Holds the parts an index table is made of: the root menu, the permanent bindings and the
 * character map, each set and read freely by callers. The constructor creates the table's memory
 * object with a reference to this instance, and that object stays the same for the table's
 * lifetime.
 */
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public class IndexTable : IIndexTable
	{
		private IRootMenu m_rootMenu;
		private IBindingList m_permanentBindings;
		private ICharacterMapResource m_characterMap;
		private IIndexTableMemoryObject m_memoryObject;

		public IndexTable()
		{
			m_memoryObject = new IndexTableMemoryObject(this);
		}

		#region IIndexTable Members

		public IRootMenu RootMenu
		{
			get
			{
				return (m_rootMenu);
			}
			set
			{
				m_rootMenu = value;
			}
		}

		public IBindingList PermanentBindings
		{
			get
			{
				return (m_permanentBindings);
			}
			set
			{
				m_permanentBindings = value;
			}
		}

		public ICharacterMapResource CharacterMap
		{
			get
			{
				return (m_characterMap);
			}
			set
			{
				m_characterMap = value;
			}
		}

		public IIndexTableMemoryObject MemoryObject
		{
			get
			{
				return (m_memoryObject);
			}
		}
		#endregion

	}
}
