/*
 * Holds the media remote data for one menu component: its memory object, character map,
 * attributes, bindings, stencil, handle, id and lazy-build flag. Whenever the child list changes,
 * the child-editing methods mark the parent's memory object and the sibling memory objects dirty.
 * Deleting a child frees its memory object, then RemoveFromCollections purges its whole subtree
 * from the device's key-to-items table and menu build info collection. Only after that is the
 * child taken out of the item collection.
 */
#region System
using System;
using System.Collections;
#endregion
#region Calbelia
using Calbelia.Collections;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Calbelia.StreamPoint.Xml;

using Calbelia.Menu;
using Calbelia.Diagnostics.Log;


#endregion

#region [rgn] Namespace Declarations

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region [rgn] MenuComponentTag Class

	/// <summary>
	/// This is the tag on an <see cref="Calbelia.Menu.IMenuComponent"/> object.
	/// </summary>
	public class MenuComponentTag
	{
		#region [rgn] Private Constants
		/// <summary>
		/// VmPriority adds both offsets to the menu level, so these two menus get a larger value
		/// than other menus at the same level.
		/// </summary>
		private const int DJListMenuPriorityOffset = 10;
		private const int RoomsMenuPriorityOffset = 20;
		#endregion

		#region [rgn] Private Fields

		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		/// <summary>
		/// Defaults to false. DeleteAllChildMenuItems sets it back to false so the children are
		/// built again on demand.
		/// </summary>
		private bool m_childrenAreBuilt;
		private XmlVarNode m_node;
		private IPropertyCollection m_properties;
		private IMenuMemoryObject m_memoryObject;
		private ICharacterMapResource m_characterMap;
		private IAttributeList m_attributes;
		private IBindingList m_bindings;
		private IStencil m_stencil;
		private int m_menuLevel;
		private string m_id;
		private string m_dynamicBranch;
		private IHandle m_handle;
		private Query m_query;
		private byte m_checkMark;

		#endregion

		#region [rgn] Constructors

		/// <summary>
		/// This is the constructor used for shortcut menu items.
		/// </summary>
		/// <param name="memoryObject"></param>
		public MenuComponentTag(IMenuMemoryObject memoryObject)
		{
			// Only the memory object is set here; character map, attributes, bindings and handle
			// stay null and the menu level stays 0. The id is empty, so RemoveFromCollections
			// skips the build info lookup for such items.
			m_memoryObject = memoryObject;
			m_stencil = null;
			m_id = string.Empty;
			m_checkMark = Icons.None;
			m_dynamicBranch = string.Empty;
		}

		/// <summary>
		/// This is the constructor used for live menu items.
		/// </summary>
		/// <param name="memoryObject"></param>
		public MenuComponentTag(IMenuMemoryObject memoryObject,
		                        ICharacterMapResource characterMap,
		                        IAttributeList attributes,
		                        IBindingList bindings,
		                        IStencil stencil,
		                        IHandle handle,
		                        string menuId,
		                        int menuLevel)
		{
			// RemoveFromCollections reads menuId.Length, so menuId must not be null for items that
			// may later be deleted.
			m_memoryObject = memoryObject;
			m_characterMap = characterMap;
			m_attributes = attributes;
			m_bindings = bindings;
			m_stencil = stencil;
			m_handle = handle;
			m_id = menuId;
			m_checkMark = Icons.None;
			m_dynamicBranch = string.Empty;
			m_menuLevel = menuLevel;
		}

		#endregion

		#region [rgn] Public Properties

		/// <summary>
		/// Boolean flag used to indicate whether the node has been built or not. For lazy menu building.
		/// </summary>
		/// <value>The flag used to indicate whether the node has been built or not. For lazy menu building.</value>
		public bool ChildrenAreBuilt
		{
			get
			{
				return m_childrenAreBuilt;
			}
			set
			{
				m_childrenAreBuilt = value;
			}
		}

		/// <summary>
		/// Gets or sets the node from which the menu item has been built.
		/// </summary>
		/// <value>The node from which the menu item has been built.</value>
		public XmlVarNode Node
		{
			get
			{
				return m_node;
			}
			set
			{
				m_node = value;
			}
		}

		/// <summary>
		/// Gets or sets the menu item properties.
		/// </summary>
		/// <value>The menu item properties.</value>
		public IPropertyCollection Properties
		{
			get
			{
				return m_properties;
			}
			set
			{
				m_properties = value;
			}
		}

		public Query Query
		{
			get {return m_query;}
			set {m_query = value;}
		}

		public string Id
		{
			get {return m_id;}
			set {m_id = value;}
		}

		public IHandle Handle
		{
			get {return m_handle;}
			set {m_handle = value;}
		}

		public byte CheckMark
		{
			get {return m_checkMark;}
			set {m_checkMark = value;}
		}

		public string DynamicBranch
		{
			get {return m_dynamicBranch;}
			set {m_dynamicBranch = value;}
		}

		#endregion

		#region [rgn] Public Read-Only Properties

		public IMenuMemoryObject MemoryObject
		{
			get {return m_memoryObject;}
		}

		public ICharacterMapResource CharacterMap
		{
			get {return m_characterMap;}
		}

		public IAttributeList Attributes
		{
			get {return m_attributes;}
		}

		public IBindingList Bindings
		{
			get {return m_bindings;}
			set	{m_bindings = value;}
		}

		public IStencil Stencil
		{
			get {return m_stencil;}
		}

		public bool IsCheckable
		{
			get {return Handle is IKeyedHandle;}
		}

		public int VmPriority
		{
			get
			{
				// Example: a tag at menu level 2 gives 2, or 12 when Id is DJList, or 22 when Id
				// is Rooms; the comparison is exact and case-sensitive.
				int vmPriority = m_menuLevel;

				// Change VM Priority for the DJ/Rooms menu
				if (Id == "DJList")
				{
					vmPriority += DJListMenuPriorityOffset;
				}
				else if (Id == "Rooms")
				{
					vmPriority += RoomsMenuPriorityOffset;
				}

				return vmPriority;
			}
		}
		#endregion

		#region [rgn] Public Methods

		public void DeleteAllChildMenuItems(IMediaRemoteDevice mediaRemote)
		{
			Log.MethodEntryId(this.MemoryObject.MenuComponent, mediaRemote);

			IMenuItemCollection menuItemCollection = this.MemoryObject.MenuComponent.Items;

			// When Items is null nothing changes, including ChildrenAreBuilt; an empty collection
			// only resets the flag.
			if (menuItemCollection != null)
			{
				// The memory object must implement IMenuItemCollectionMemoryObject here, or the
				// as-cast gives null and the reset call throws.
				if (menuItemCollection.Count > 0)
				{
					(this.MemoryObject as IMenuItemCollectionMemoryObject).ResetSelectedChildItem();
					this.MemoryObject.SetDirty();

					// Each child's memory object is freed and its subtree dropped from the device
					// tables while the collection is still intact.
					foreach (IMenuItem menuItem in menuItemCollection)
					{
						(menuItem.Tag as MenuComponentTag).MemoryObject.Free();
						RemoveFromCollections(menuItem, mediaRemote);
					}

					// The collection is cleared only after the loop, since changing it during
					// foreach would break the enumeration.
					menuItemCollection.Clear();
				}
				this.ChildrenAreBuilt = false;
			}

			Log.MethodExitId(this.MemoryObject.MenuComponent);
		}

		/// <summary>
		/// Each child's memory object is freed before the item leaves the collection. Like Add
		/// and Insert, this method marks the parent dirty as well as the remaining siblings.
		/// </summary>
		public void DeleteChildMenuItem(IMenuItem childMenuItemToDelete, IMediaRemoteDevice mediaRemote)
		{
			Log.MethodEntryId(this.MemoryObject.MenuComponent, childMenuItemToDelete, mediaRemote);

			IMenuItemCollection menuItemCollection = this.MemoryObject.MenuComponent.Items;

			this.MemoryObject.SetDirty();

			(childMenuItemToDelete.Tag as MenuComponentTag).MemoryObject.Free();
			RemoveFromCollections(childMenuItemToDelete, mediaRemote);

			menuItemCollection.Remove(childMenuItemToDelete);

			// This runs after the removal, so only the remaining siblings are marked dirty.
			foreach (IMenuItem menuItem in menuItemCollection)
			{
				(menuItem.Tag as MenuComponentTag).MemoryObject.SetDirty();
			}

			Log.MethodExitId(this.MemoryObject.MenuComponent);
		}

		/// <summary>
		/// Marks the parent and the existing children dirty before appending, so the new child
		/// itself is not marked by this method. Unlike the delete methods, it registers nothing in
		/// the device's lookup tables.
		/// </summary>
		public void AddChildMenuItem(IMenuItem childMenuItemToAdd)
		{
			this.MemoryObject.SetDirty();

			IMenuItemCollection menuItemCollection = this.MemoryObject.MenuComponent.Items;
			foreach (IMenuItem menuItem in menuItemCollection)
			{
				(menuItem.Tag as MenuComponentTag).MemoryObject.SetDirty();
			}

			menuItemCollection.Add(childMenuItemToAdd);
		}
		
		public void InsertChildMenuItem( Int32 index, IMenuItem childMenuItemToAdd)
		{
			this.MemoryObject.SetDirty();

			IMenuItemCollection menuItemCollection = this.MemoryObject.MenuComponent.Items;
			foreach (IMenuItem menuItem in menuItemCollection)
			{
				(menuItem.Tag as MenuComponentTag).MemoryObject.SetDirty();
			}

			// An index past the end appends instead: with 3 children, index 5 adds at position 3,
			// while index 3 inserts at that same place.
			if (index <= menuItemCollection.Count)
				menuItemCollection.Insert(index, childMenuItemToAdd);
			else
				menuItemCollection.Add(childMenuItemToAdd);
		}

		/// <summary>
		/// Recursively purges menuItem and all its descendants from the device's key-to-items table
		/// and build info collection. It frees no memory objects; the callers free them, for the
		/// top item only.
		/// </summary>
		private void RemoveFromCollections(IMenuItem menuItem, IMediaRemoteDevice mediaRemote)
		{
			Hashtable mapItemKeyToMenuItems = mediaRemote.MapItemKeyToMenuItems;
			IMenuBuildInfoCollection menuInfoCollection = mediaRemote.MenuBuildInfoCollection;

			IKeyedHandle keyedHandle = (menuItem.Tag as MenuComponentTag).Handle as IKeyedHandle;
			if (keyedHandle != null)
			{
				int key = keyedHandle.Key;
				if ( mapItemKeyToMenuItems.ContainsKey( key ) )
				{
					// Example: if key 7 maps to [a, b], removing a leaves [b]; removing b
					// afterwards empties the list and drops key 7 from the table.
					ArrayList menuItems = mapItemKeyToMenuItems[key] as ArrayList;
					if (menuItems.Contains(menuItem))
						menuItems.Remove(menuItem);
				
					if(menuItems.Count == 0)
						mapItemKeyToMenuItems.Remove(key);
				}
			}

			// remove menuinfos
			string id = (menuItem.Tag as MenuComponentTag).Id;
			// An empty id, as set by the shortcut constructor, has no build info entry to remove.
			if (id.Length > 0)
			{
				if (menuInfoCollection.Contains(id))
				{
					menuInfoCollection.Remove(id);
				}
			}

			if (menuItem.Items != null)
			{
				foreach (IMenuItem child in menuItem.Items)
				{
					RemoveFromCollections(child, mediaRemote);
				}
			}
		}

		#endregion
	}

	#endregion
}

#endregion
