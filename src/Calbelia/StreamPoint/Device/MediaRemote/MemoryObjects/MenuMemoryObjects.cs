using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Threading;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.Collections;
using Calbelia.Menu;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
	#region Menu
	/// <summary>
	/// Represents a LeafMenuItem in memory.	/// </summary>
	[MonitorNavigation("Leaf Menu Item")]	
	[MonitorAction("Simulate User Action...", "SimulateUserAction")]
	class LeafMenuItemMemoryObject : MenuMemoryObjectBase, ILeafMenuItemMemoryObject
	{
		CalculateFastMenuItemDelegate				m_calculateFastMenuItemCallback;
		protected int		m_attribute0LengthInVM;
		int							m_overridenMenuIndex;		// -1 means it's not overriden

		/// <summary>
		/// Default constructor.		/// </summary>
		protected LeafMenuItemMemoryObject()
		{

		}
		
		/// <summary>
		/// Menu component constructor.
		/// </summary>
		/// <param name="menuComponent"></param>
		protected LeafMenuItemMemoryObject( IMenuBase menuComponent ) :
			base( menuComponent )
		{
			m_overridenMenuIndex = -1;
		}

		/// <summary>
		/// Menu item constructor.
		/// </summary>
		/// <param name="menuItem"></param>
		protected LeafMenuItemMemoryObject( IMenuItem menuItem ) : this( (IMenuBase)menuItem )
		{
		}

		/// <summary>
		/// Menu item constructor.
		/// </summary>
		/// <param name="menuItem"></param>
		protected LeafMenuItemMemoryObject( IMenuItem menuItem, CalculateFastMenuItemDelegate callback ) : this( menuItem )
		{
			m_calculateFastMenuItemCallback = callback;
		}

		/// <summary>
		/// Leaf menu item constructor.
		/// </summary>
		/// <param name="leafMenuItem"></param>
		public LeafMenuItemMemoryObject( ILeafMenuItem leafMenuItem ) : this( (IMenuItem)leafMenuItem )
		{
		}

		/// <summary>
		/// Leaf menu item constructor.		/// </summary>
		/// <param name="leafMenuItem"></param>
		public LeafMenuItemMemoryObject( ILeafMenuItem leafMenuItem, CalculateFastMenuItemDelegate callback ) : this( (IMenuItem)leafMenuItem, callback )
		{
		}

		public override string ToString()
		{
			return string.Format( "[Leaf Menu Item: '{0}']", Attribute0 );
		}

		#region IMemoryBlock implementation

		/// <summary>
		/// Gets the size used by the menu item.		/// </summary>
		public override int Size
		{
			/*
			 * +----+-------------+---------------+-----------+--------------------+----------------+---------------+-----------------+------------+------------+---------------+------------------+------+
			 * | ID | Parent Menu | Previous Item | Next Item | Previous Item Fast | Next Item Fast | First Binding | First Attribute | Stencil ID | Menu Index | Character Map | Length of Atrib0 | Atr0 |
			 * +----+-------------+---------------+-----------+--------------------+----------------+---------------+-----------------+------------+------------+---------------+------------------+------+
			 * Total: 27 + attrib 0
			 */		

			get
			{
				// The header ends where attribute0 begins, so the size is 27 plus the attribute
				// length for a leaf and 33 plus it for a submenu.
				return Attribute0Offset + m_attribute0LengthInVM;
			}
		}

		/// <summary>
		/// Gets the pages occupied by the block. Overrides the method in the base class to include
		/// the pages occupied by the binding list and attribute list objects.
		/// </summary>
		public override Set Pages
		{
			get
			{
				Set pageSet = new Set();
                
				// An unmapped object takes up no pages, so the set stays empty.
				if( IsMapped )
				{
					pageSet.Add( this.Pointer.Page );
					
					MenuComponentTag itemTag = this.MenuComponent.Tag as MenuComponentTag;
					pageSet.Add( itemTag.Attributes.MemoryObject.Pages );
					IBindingList bindings = itemTag.Bindings;

					if( bindings != null && bindings.FirstNotEmptyBindingList != null )
					{
						pageSet.Add( bindings.FirstNotEmptyBindingList.MemoryObject.Pages );
					}
				}
				return pageSet;
			}
		}

		/// <summary>
		/// Reserves memory for the menu item. This method also reserves memory for the menu item's attribute list
		/// and binding list.
		/// </summary>
		public override void Reserve( IVirtualMemoryManagement virtualMemory, int priority )
		{
			MenuComponentTag itemTag = this.MenuComponent.Tag as MenuComponentTag;

			if( itemTag.Attributes.Count > 0 )
			{
				IAttribute attribute0 = itemTag.Attributes[0];

				string attribute = attribute0.Value as string;
				// The extra byte holds the check mark or icon that Write puts in front of the
				// text.
				int attributeLengthInVM = 1 + Encoding.Default.GetByteCount( attribute );

				// Caps the stored text so the whole block fits in one page: with a page size of
				// 64, a 27-byte header and a 50-byte attribute (51 with the icon byte), the length
				// becomes 64 - 27 = 37, so only 36 text bytes are kept.
				m_attribute0LengthInVM = Math.Min(Attribute0Offset + attributeLengthInVM, virtualMemory.PageSize) - Attribute0Offset;
			}

			int actualAllocationSize = 0;
			// Allocating and reserving on the page are done under the manager's lock so that no
			// other thread can claim the same space in between.
			lock (virtualMemory.SyncRoot)
			{
				// Allocation uses Size, so m_attribute0LengthInVM has to be set before this call.
				// Priority 1 passes true for the third argument.
				this.Pointer = virtualMemory.Allocate( priority, this.Size, priority == 
					1, out actualAllocationSize );
				this.Pointer.Page.Reserve( this );
			}
			
			// The attribute list and the first non-empty binding list are reserved after the item
			// itself. The binding list can be shared, so it is reserved only if nothing has
			// reserved it yet.
			itemTag.Attributes.MemoryObject.Reserve( virtualMemory, priority );
            
			IBindingList bindingList = itemTag.Bindings;
			if( bindingList != null )
			{
				IBindingList firstNotEmptyBindingList = bindingList.FirstNotEmptyBindingList;
				// The binding list can be shared with other items, so this reserves it only when
				// it is not reserved yet.
				if( firstNotEmptyBindingList != null && !firstNotEmptyBindingList.MemoryObject.IsReserved )
				{
					firstNotEmptyBindingList.MemoryObject.Reserve( virtualMemory, priority );
				}
			}
		}

		/// <summary>
		/// Serializes the menu item to memory. This method expects the menu item as well as the attribute and binding
		/// items to be reserved at this point.
		/// </summary>
		public override void Write()
		{
			// Initialization
			MenuComponentTag itemTag = this.MenuComponent.Tag as MenuComponentTag;

			IMemoryPage page = this.Pointer.Page;
			
			// Write the menu item header.
			page.Write( this, 0, (byte)2 );

			// Write the pointer to the parent menu
			page.Write( this, 1, ParentMenuMemoryObject.Pointer );

			// Write the pointer to the previous item (for adjusted list)
			IMenuMemoryObject previousItemMemoryObject = OverridenPreviousItemMemoryObject != null ? OverridenPreviousItemMemoryObject : PreviousItemMemoryObject;
			// An overriding neighbour wins over the natural one. The pointer at offset 4 must
			// match PreviousItemPointerVirtualAddress.
			page.Write( this, 4, previousItemMemoryObject != null ? previousItemMemoryObject.Pointer : Pointer.Null );
			
			// Write the pointer to the next item (for adjusted list)
			IMenuMemoryObject nextItemMemoryObject = OverridenNextItemMemoryObject != null ? OverridenNextItemMemoryObject : NextItemMemoryObject;
			page.Write( this, 7, nextItemMemoryObject != null ? nextItemMemoryObject.Pointer : Pointer.Null );

			// Write the pointers to the fast nav list items
			IMenuMemoryObject previousItemFastMemoryObject = this.FastPreviousItemMemoryObject;
			page.Write( this, 10, previousItemFastMemoryObject != null ? previousItemFastMemoryObject.Pointer : Pointer.Null );
			IMenuMemoryObject nextItemFastMemoryObject = this.FastNextItemMemoryObject;
			page.Write( this, 13, nextItemFastMemoryObject!=null? nextItemFastMemoryObject.Pointer : Pointer.Null );

			// Write the first binding pointer, if any
			page.Write( this, 16, FirstBindingMemoryObject!=null ? FirstBindingMemoryObject.Pointer : Pointer.Null );

			// Write the first attribute, if present,
			page.Write( this, 19, FirstAttributeMemoryObject!=null ? FirstAttributeMemoryObject.Pointer : Pointer.Null );

			// Write the stencil
			ushort menuIndex = this.MenuIndex;
			ICharacterMapResource characterMap = itemTag.CharacterMap;
			byte characterMapIndex = Convert.ToByte( characterMap != null ? characterMap.Index :  0 );
			// Bytes 22 to 25 hold the stencil ID, the menu index with the high byte first, then
			// the character map index. For example, index 300 is written as 1, 44.
			page.Write( this, 22, new byte[] { StencilId, Convert.ToByte( menuIndex >> 8 ), Convert.ToByte( menuIndex & 255 ), characterMapIndex } );

			// Write the length of attrib0.
			byte[] attribute0 = null; 
			if( m_attribute0LengthInVM > 0 )
			{
				IAttribute attribute0Attribute = itemTag.Attributes[0];

				string attribute = attribute0Attribute.Value as string;
				attribute0 = new byte[m_attribute0LengthInVM];
				// The first byte of the stored text is the check mark icon when the item is
				// checked, otherwise the no-icon value.
				attribute0[0] = MenuComponent.Checked ? itemTag.CheckMark : Icons.None;
				byte[] bytes = Encoding.Default.GetBytes( attribute );
				// Copies only as many text bytes as Reserve measured, so the text is cut to fit
				// the page. If the attribute grew since Reserve, the extra bytes are dropped.
				Array.Copy( bytes, 0, attribute0, 1, m_attribute0LengthInVM - 1 );
			}
			else
			{
				attribute0 = new byte[0];
			}

			// Write the attribute0 length and the first attribute, if present
			page.Write( this, 26, Convert.ToByte( attribute0.Length ) );
			page.Write( this, 27, attribute0 );
		}

		/// <summary>
		/// Frees the menu item from memory. This method also frees the menu item's attribute list
		/// and binding lists, if they are not shared.
		/// </summary>
		public override void Free()
		{
			MenuComponentTag itemTag = this.MenuComponent.Tag as MenuComponentTag;

			// Free attributes
			IAttributeList attributeList = itemTag.Attributes;
			if( attributeList.MemoryObject.IsReserved )
			{
				attributeList.MemoryObject.Free();
			}

			// Free private binding list
			IBindingList bindingList = itemTag.Bindings;
			if( bindingList != null && bindingList.IsPrivate )
			{
				bindingList.MemoryObject.Free();
			}

			// Free itself
			this.Pointer.Page.Free( this );
			// Clearing the pointer marks the item as no longer placed in memory.
			this.Pointer = Pointer.Null;
		}
		#endregion

		public override int PreviousItemPointerVirtualAddress
		{
			get 
			{
				if( !IsReserved )
				{
					return -1;
				}

				// Must stay in step with the write at offset 4 in Write. Returns -1 while nothing
				// is reserved.
				return VirtualAddress + 4;
			}
		}

		public override int NextItemPointerVirtualAddress
		{
			get 
			{
				if( !IsReserved )
				{
					return -1;
				}

				// Must stay in step with the write at offset 7 in Write.
				return VirtualAddress + 7;
			}
		}

		
		#region Menu Parameters
		protected override int Attribute0Offset
		{
			get { return 27; }
		}

		/// <summary>
		/// To be implemented by leaf menu items.
		/// </summary>
		public virtual IMenuMemoryObject ParentMenuMemoryObject
		{
            get { return ((this.MenuComponent as IMenuItem).Parent.Tag as MenuComponentTag).MemoryObject; }
		}

		/// <summary>
		/// Gets the stencil ID of the menu item.
		/// </summary>
		public byte StencilId
		{
			get { return Convert.ToByte( (this.MenuComponent.Tag as MenuComponentTag).Stencil != null ? (this.MenuComponent.Tag as MenuComponentTag).Stencil.Index : 0 ); }
		}

		public virtual ushort MenuIndex
		{
			get 
			{ 
				int menuIndex;
			 
				// A value of -1 means no override was set, so the index is taken from the item's
				// position among the parent's items.
				if (m_overridenMenuIndex != -1)
				{
					menuIndex = m_overridenMenuIndex; 
				}
				else
				{
                    menuIndex = (this.MenuComponent as IMenuItem).Parent.Items.IndexOf( this.MenuComponent as IMenuItem );
				}

				// The index is stored in two bytes, so anything larger is clamped to 65535.
				if( menuIndex > ushort.MaxValue )
				{
				    return ushort.MaxValue;	// sanitized
				}

				return (ushort) menuIndex;
			}
			set
			{
				m_overridenMenuIndex = value;
			}
		}

		/// <summary>
		/// Gets the virtual address of the menu index of the menu item.
		/// </summary>
		public virtual int MenuIndexVirtualAddress
		{
			get
			{
				if( !IsReserved )
				{
					return -1;
				}

				// Offset 23 is just after the stencil byte at 22.
				return VirtualAddress + 23;
			}
		}

		/// <summary>
		/// Gets the fast previous item of the current menu item.
		/// </summary>
		[ReadOnly( true )]
		public virtual IMenuItem FastPreviousItem   
		{
			get 
			{
				if( m_calculateFastMenuItemCallback == null )
				{
					return PreviousItem; 
				}
				// The callback receives false to ask for the previous item and true to ask for the
				// next one.
				return m_calculateFastMenuItemCallback( MenuComponent as IMenuItem, false ); 
			}
		}

		[MonitorProperty("Properties", "Fast Previous Item", false)]
		public virtual IMenuMemoryObject FastPreviousItemMemoryObject
		{
			get 
			{
				IMenuItem fastItem = this.FastPreviousItem;
				return ( fastItem == null || fastItem.Tag == null ) ? null : ( fastItem.Tag as MenuComponentTag ).MemoryObject;
			}
		}

		/// <summary>
		/// Gets the fast next item of the current menu item.
		/// </summary>
		[ReadOnly( true )]
		public virtual IMenuItem FastNextItem
		{
			get 
			{
				if( m_calculateFastMenuItemCallback == null )
				{
					return NextItem; 
				}
				return m_calculateFastMenuItemCallback( MenuComponent as IMenuItem, true ); 
			}
		}


		[MonitorProperty("Properties", "Fast Next Item", false)]
		public virtual IMenuMemoryObject FastNextItemMemoryObject
		{
			get 
			{
				IMenuItem fastItem = this.FastNextItem;
				return ( fastItem == null || fastItem.Tag == null ) ? null : ( fastItem.Tag as MenuComponentTag ).MemoryObject;
			}
		}

		/// <summary>
		/// Gets a memory object for the first binding of the menu item, if any.
		/// </summary>
		[MonitorProperty("Properties", "First Binding", false)]
		public IBindingMemoryObject	FirstBindingMemoryObject
		{
			get
			{
				IBindingList bindingList = (this.MenuComponent.Tag as MenuComponentTag).Bindings;
				if( bindingList != null )
				{
					IBindingList firstNotEmptyBindingList = bindingList.FirstNotEmptyBindingList;
					if( firstNotEmptyBindingList == null )
					{
						return null;
					}
					// Points at the first binding of the first list that is not empty. The item's
					// own list may be empty.
					return firstNotEmptyBindingList[0].MemoryObject;
				}
                
				return null;
			}
		}

		/// <summary>
		/// Gets the memory object for the first attribute of the menu item, if any.
		/// </summary>
		[MonitorProperty("Properties", "First Attribute", false)]
		public virtual IAttributeMemoryObject FirstAttributeMemoryObject
		{
			get
			{
				// Since we will print the first one anyway as part of the first attribute, we'll
				// return null if it's the only one.
				if( ( this.MenuComponent.Tag as MenuComponentTag ).Attributes.Count > 1 )
				{
					return ( this.MenuComponent.Tag as MenuComponentTag ).Attributes[1].MemoryObject;
				}
				return null;
			}
		}

		[MonitorCollection("Attached Objects")]
		protected virtual IMemoryBlock[] AttachedObjects
		{
			get
			{
				ArrayList attachedObjects = new ArrayList();
				// CharacterMap is used here without a null check, while Write treats a null map as
				// index 0.
				attachedObjects.Add( (this.MenuComponent.Tag as MenuComponentTag).CharacterMap.MemoryObject );
				attachedObjects.Add( FirstAttributeMemoryObject );
				attachedObjects.Add( FirstBindingMemoryObject );

				return attachedObjects.ToArray( typeof( IMemoryBlock ) ) as IMemoryBlock[];
			}
		}

		#endregion

		#region Monitor support properties

		[MonitorProperty("Properties", "Attribute0", false)]
		public string Attribute0
		{
			get
			{ 
				return ( this.MenuComponent.Tag as MenuComponentTag).Attributes.Count > 0 
					? ( this.MenuComponent.Tag as MenuComponentTag).Attributes[ 0 ].Value.ToString() 
					: string.Empty;
			}
		}

		[MonitorProperty("Properties", "Query", false)]
		public string Query
		{
			get
			{ 
				return (this.MenuComponent.Tag as MenuComponentTag).Query != null ? 
					(this.MenuComponent.Tag as MenuComponentTag).Query.ToString() : string.Empty;
			}
		}

		[MonitorProperty("Properties", "Properties", false)]
		public string Properties
		{
			get
			{ 
				return (this.MenuComponent.Tag as MenuComponentTag).Properties != null ?
					(this.MenuComponent.Tag as MenuComponentTag).Properties.ToString() :
					string.Empty;
			}
		}
		
		[MonitorProperty("Properties", "Key (if KeyedHandle)", false)]
		public string HandleKey
		{
			get
			{
				return (this.MenuComponent.Tag as MenuComponentTag).Handle != null && 
					(this.MenuComponent.Tag as MenuComponentTag).Handle is IKeyedHandle ?
					((this.MenuComponent.Tag as MenuComponentTag).Handle as IKeyedHandle).Key.ToString() : 
					string.Empty;
			}
		}
		#endregion
	}
	#endregion

	#region SubmenuMenuItem
	/// <summary>
	/// Represents an SubmenuMenuItem in memory.
	/// </summary>
	[MonitorAction("Read Selected Row Offset in Physical Memory", "ReadSelectedRowOffsetInPhysicalMemory")]
	[MonitorAction("Add a separator...", "InvokeMemoryBuilder", "<MenuItem selected='False' builder='SeparatorMenuItem' />")]
	[MonitorAction("Add a leaf menu item...", "InvokeMemoryBuilder", "<MenuItem selected='False' builder='LeafMenuItem'><Destination><AttributeList><Attribute ref='Name'>New Leaf 0001</Attribute></AttributeList><BindingList ref='NavigationMenu' /><Stencil ref='Home' /></Destination></MenuItem>")]
	[MonitorNavigation("Submenu Menu Item")]
	[MonitorAction("Add a submenu...", "InvokeMemoryBuilder", "<MenuItem selected='False' builder='MenuItemCollection'><Destination><AttributeList><Attribute ref='Name'>New Menu 0001</Attribute></AttributeList><BindingList ref='NavigationMenu' /><Stencil ref='Home' /></Destination></MenuItem>")]
	
	[MonitorAction("Delete all child menu items", "DeleteAllChildMenuItems")]
	class SubmenuMenuItemMemoryObject : LeafMenuItemMemoryObject, IMenuItemCollectionMemoryObject
	{
		IMenuItem			m_selectedChildItem;
		int					m_overridenChildrenCount = -1;
		int					m_selectedRowOffset = 0;

		/// <summary>
		/// Submenu Menu item constructor.		/// </summary>
		/// <param name="submenuMenuItem"></param>
		protected SubmenuMenuItemMemoryObject( IMenuBase menuComponent ) : base( menuComponent )
		{
		}
        
		/// <summary>
		/// Submenu Menu item constructor.		/// </summary>
		/// <param name="submenuMenuItem"></param>
		public SubmenuMenuItemMemoryObject( ISubmenuMenuItem submenuMenuItem ) : this( (IMenuBase) submenuMenuItem )
		{
		}
		
		/// <summary>
		/// Submenu Menu item constructor.		/// </summary>
		/// <param name="submenuMenuItem"></param>
		public SubmenuMenuItemMemoryObject( ISubmenuMenuItem submenuMenuItem, CalculateFastMenuItemDelegate callback ) : base( (IMenuItem)submenuMenuItem, callback )
		{
		}

		/// <summary>
		/// Default constructor.		/// </summary>
		protected SubmenuMenuItemMemoryObject()
		{
		}

		public override string ToString()
		{
			return string.Format( "[Submenu Menu Item: '{0}']", Attribute0 );
		}
		
		#region IMemoryBlock implementation

		/// <summary>
		/// Reserves memory for the menu item. This method also reserves memory for the menu item's attribute list
		/// and binding list.
		/// </summary>
		public override void Reserve( IVirtualMemoryManagement virtualMemory, int priority )
		{
			MenuComponentTag itemTag = this.MenuComponent.Tag as MenuComponentTag;

			if( itemTag.Attributes.Count > 0 )
			{
				IAttribute attribute0 = itemTag.Attributes[0];

				string attribute = attribute0.Value as string;
				int attributeLengthInVM = 1 + Encoding.Default.GetByteCount( attribute );

				m_attribute0LengthInVM = Math.Min(Attribute0Offset + attributeLengthInVM, virtualMemory.PageSize) - Attribute0Offset;
			}

			int actualAllocationSize = 0;
			lock (virtualMemory.SyncRoot)
			{
				this.Pointer = virtualMemory.Allocate( priority, this.Size, priority == 
					1, out actualAllocationSize );
				this.Pointer.Page.Reserve( this );
			}
			
			itemTag.Attributes.MemoryObject.Reserve( virtualMemory, priority );
            
			IBindingList bindingList = itemTag.Bindings;
			if( bindingList != null )
			{
				IBindingList firstNotEmptyBindingList = bindingList.FirstNotEmptyBindingList;
				if( firstNotEmptyBindingList != null && !firstNotEmptyBindingList.MemoryObject.IsReserved )
				{
					firstNotEmptyBindingList.MemoryObject.Reserve( virtualMemory, priority );
				}
			}

			// Reserve memory for children items, if any
            foreach( IMenuItem item in this.MenuComponent.Items )
            {
                // Both branches do the same thing: every child is reserved one priority level
                // below its parent.
                if( item is ISubmenuMenuItem )
                {
                    (((IMenuBase)item).Tag as MenuComponentTag).MemoryObject.Reserve( virtualMemory, priority + 1 );
                }
                else
                {
                    (((IMenuBase)item).Tag as MenuComponentTag).MemoryObject.Reserve( virtualMemory, priority + 1 );
                }
            }
		}

		/// <summary>
		/// Serializes the menu item to memory. This method expects the menu item as well as the attribute and binding
		/// items to be reserved at this point.
		/// </summary>
		public override void Write()
		{
			// Initialization
			MenuComponentTag itemTag = this.MenuComponent.Tag as MenuComponentTag;

			IMemoryPage page = this.Pointer.Page;
			
			// Write the menu item header.
			page.Write( this, 0, (byte)1 );

			// Write the pointer to the parent menu
			page.Write( this, 1, ParentMenuMemoryObject != null ? ParentMenuMemoryObject.Pointer : Pointer.Null );

			// Write the pointer to the selected child item, if any
			page.Write( this, 4, SelectedChildItemMemoryObject != null ? SelectedChildItemMemoryObject.Pointer : Pointer.Null );
            
			// Write the selected row offset
			page.Write( this, 7, Convert.ToByte( this.SelectedRowOffset ) );
			
			// Write the pointer to the previous item (for adjusted list)
			IMenuMemoryObject previousItemMemoryObject = OverridenPreviousItemMemoryObject != null ? OverridenPreviousItemMemoryObject : PreviousItemMemoryObject;
			page.Write( this, 8, previousItemMemoryObject != null ? previousItemMemoryObject.Pointer : Pointer.Null );
			
			// Write the pointer to the next item (for adjusted list)
			IMenuMemoryObject nextItemMemoryObject = OverridenNextItemMemoryObject != null ? OverridenNextItemMemoryObject : NextItemMemoryObject;
			page.Write( this, 11, nextItemMemoryObject != null ? nextItemMemoryObject.Pointer : Pointer.Null );

			// Write the pointers to the fast nav list items
			IMenuMemoryObject previousItemFastMemoryObject = this.FastPreviousItemMemoryObject;
			page.Write( this, 14, previousItemFastMemoryObject != null ? previousItemFastMemoryObject.Pointer : Pointer.Null );
			IMenuMemoryObject nextItemFastMemoryObject = this.FastNextItemMemoryObject;
			page.Write( this, 17, nextItemFastMemoryObject != null ? nextItemFastMemoryObject.Pointer : Pointer.Null );

			// Write the first binding pointer, if any
			page.Write( this, 20, FirstBindingMemoryObject!=null ? FirstBindingMemoryObject.Pointer : Pointer.Null );

			// Write the first attribute, if present,
			page.Write( this, 23, FirstAttributeMemoryObject!=null ? FirstAttributeMemoryObject.Pointer : Pointer.Null );

			// Write the stencil
			page.Write( this, 26, this.StencilId );

			// Write the menu index
			ushort menuIndex = this.MenuIndex;
			ICharacterMapResource characterMap = itemTag.CharacterMap;
			byte characterMapIndex = Convert.ToByte( characterMap != null ? characterMap.Index :  0 );
			// Bytes 27 to 31 hold the menu index, then the child count, each with the high byte
			// first, then the character map index.
			page.Write( this, 27, new byte[] { Convert.ToByte( menuIndex >> 8 ), Convert.ToByte( menuIndex & 255 ),
				Convert.ToByte( this.ChildrenMenuItemsCount >> 8 ), Convert.ToByte( this.ChildrenMenuItemsCount & 255 ), characterMapIndex } );


			// Write the length of attrib0.
			byte[] attribute0 = null; 
			if( m_attribute0LengthInVM > 0 )
			{
				IAttribute attribute0Attribute = itemTag.Attributes[0];

				string attribute = attribute0Attribute.Value as string;
				attribute0 = new byte[m_attribute0LengthInVM];
				attribute0[0] = MenuComponent.Checked ? itemTag.CheckMark : Icons.None;
				byte[] bytes = Encoding.Default.GetBytes( attribute );
				Array.Copy( bytes, 0, attribute0, 1, m_attribute0LengthInVM - 1 );
			}
			else
			{
				attribute0 = new byte[0];
			}

			// Write the attribute0 length and the first attribute, if present
			page.Write( this, 32, Convert.ToByte( attribute0.Length ) );
			page.Write( this, 33, attribute0 );
		}

		/// <summary>
		/// Frees the menu item from memory. This method also frees the menu item's attribute list
		/// and binding lists, if they are not shared.
		/// </summary>
		public override void Free()
		{
			// Children are freed before the item's own attributes and block are freed. A child
			// that was never reserved is skipped.
			foreach( IMenuItem child in MenuComponent.Items )
			{
				if( (((IMenuBase)child ).Tag as MenuComponentTag).MemoryObject.IsReserved )
				{
					(((IMenuBase)child ).Tag as MenuComponentTag).MemoryObject.Free();
				}					
			}

			MenuComponentTag itemTag = this.MenuComponent.Tag as MenuComponentTag;

			// Free attributes
			IAttributeList attributeList = itemTag.Attributes;
			if( attributeList.MemoryObject.IsReserved )
			{
				attributeList.MemoryObject.Free();
			}

			// Free private binding list
			IBindingList bindingList = itemTag.Bindings;
			if( bindingList != null && bindingList.IsPrivate )
			{
				bindingList.MemoryObject.Free();
			}

			// Free itself
			this.Pointer.Page.Free( this );
			this.Pointer = Pointer.Null;
		}
		#endregion

		#region Menu monitor
		[MonitorCollection("Menu Items")]
		protected IMenuMemoryObject[] Items
		{
			get 
			{
				ArrayList items = new ArrayList( this.MenuComponent.Items.Count );
				foreach( IMenuItem menuItem in this.MenuComponent.Items )
				{
					items.Add( (((IMenuBase) menuItem).Tag as MenuComponentTag).MemoryObject );
				}
				return  items.ToArray( typeof( IMenuMemoryObject ) ) as IMenuMemoryObject[];
			}
		}


		#endregion

		public override int PreviousItemPointerVirtualAddress
		{
			get 
			{ 
				if( !IsReserved )
				{
					return -1;
				}

				return VirtualAddress + 8;
			}
		}

		public override int NextItemPointerVirtualAddress
		{
			get 
			{ 
				if( !IsReserved )
				{
					return -1;
				}

				return VirtualAddress + 11;
			}
		}

		#region Menu Parameters
		protected override int Attribute0Offset
		{
			get { return 33; }
		}

		[MonitorCollection("Attached Objects")]
		protected override IMemoryBlock[] AttachedObjects
		{
			get
			{
				ArrayList attachedObjects = new ArrayList();
				attachedObjects.Add( (this.MenuComponent.Tag as MenuComponentTag).CharacterMap.MemoryObject );
				attachedObjects.Add( FirstAttributeMemoryObject );
				attachedObjects.Add( FirstBindingMemoryObject );

				return attachedObjects.ToArray( typeof( IMemoryBlock ) ) as IMemoryBlock[];
			}
		}

		/// <summary>
		/// Gets the virtual address of the menu index of the menu item.
		/// </summary>
		public override int MenuIndexVirtualAddress
		{
			get
			{
				if( !IsReserved )
				{
					return -1;
				}

				// 1 + 6 + 1 + 18 + 1 = 27, which matches the write of the menu index at offset 27.
				return base.VirtualAddress + 1+6+1+18+1; // the menu index comes right after the stencil ID
			}
		}

		/// <summary>
		/// Gets or sets the selected child item.
		/// </summary>
		[ReadOnly(true)]
		public IMenuItem SelectedChildItem
		{
			get 
			{
				if( m_selectedChildItem != null )
				{
					return m_selectedChildItem;
				}
				return DefaultSelectedChildItem;
			}
			set
			{
				m_selectedChildItem = value;
			}
		}

		public int SelectedRowOffset
		{
			get 
			{ 
				return m_selectedRowOffset;
			}
			set
			{
				// A value outside 0 to 255 fails the assertion. A value at or above the stencil's
				// row count is ignored, and the old offset is kept.
				Assert.InRange( value, 0, 255 );
				
				IStencil stencil = (this.MenuComponent.Tag as MenuComponentTag).Stencil;
				// The stencil is read without a null check, so setting this needs a stencil to be
				// present.
				if( value < stencil.RowCount )
				{
					m_selectedRowOffset = value;
				}
			}
		}

		[MonitorProperty("Properties", "Selected Child Item", false)]
		public virtual IMenuMemoryObject SelectedChildItemMemoryObject 
		{
			get 
			{
				return ( SelectedChildItem == null || SelectedChildItem.Tag == null ) ? null : ( SelectedChildItem.Tag as MenuComponentTag ).MemoryObject;
			} 
		}

		public int SelectedChildItemMemoryObjectVirtualAddress
		{ 
			get 
			{ 
				if( !IsReserved )
				{
					return -1;
				}

				return VirtualAddress + 4; 
			} 
		}

		public int SelectedRowOffsetVirtualAddress
		{ 
			get 
			{ 
				if( !IsReserved )
				{
					return -1;
				}

				return VirtualAddress + 7; 
			} 
		}

		public void ResetSelectedChildItem()
		{
			SelectedChildItem = null;
			// Both values are reset together, so the default child, the first item, appears at row
			// 0.
			SelectedRowOffset = 0;
		}
		
		/// <summary>
		/// Gets or sets the calculated children menu items count, in case it has been overriden.
		/// </summary>
		public ushort ChildrenMenuItemsCount
		{
			get
			{
				// A value of -1 means there is no override. The count is written in two bytes, so
				// it is clamped to 65535.
				int count = m_overridenChildrenCount == -1 ? this.MenuComponent.Items.Count : m_overridenChildrenCount;

				if( count > ushort.MaxValue )
				{
					count = ushort.MaxValue;	// sanitized
				}

				return (ushort) count;
			}
			set
			{
				m_overridenChildrenCount = value;
			}
		}
		
		/// <summary>
		/// When no child has been chosen explicitly, the first child is the selected one. With no
		/// children this is null, and Write then stores a null pointer.
		/// </summary>
		IMenuItem DefaultSelectedChildItem
		{
			get
			{
				if( this.MenuComponent.Items.Count> 0 )
				{
					return MenuComponent.Items[ 0 ];
				}
				else
				{
					return null;
				}

			}
		}

		#endregion
	}
	#endregion

	#region RootMenu
	/// <summary>
	/// Represents a root menu in memory.
	/// </summary>
	[MonitorNavigation("Root Menu")]
	sealed class RootMenuMemoryObject : SubmenuMenuItemMemoryObject
	{
		IRootMenu RootMenu
		{
			get { return MenuComponent as IRootMenu; }
			set { MenuComponent = value; }
		}

		/// <summary>
		/// Initializes a new RootMenu memory object.
		/// </summary>
		/// <param name="rootMenu"></param>
		public RootMenuMemoryObject( IRootMenu rootMenu ) : base( (IMenuBase)rootMenu )
		{
		}

		/// <summary>
		/// Default constructor. This constructor is used just to withstand reconstruction.
		/// </summary>
		RootMenuMemoryObject()
		{
		}

		public override string ToString()
		{
			return string.Format( "[Root Menu: '{0}']", Attribute0 );
		}

		/// <summary>
		/// The root has no parent, so the submenu Write stores a null pointer for it.
		/// </summary>
		public override IMenuMemoryObject ParentMenuMemoryObject
		{
			get { return null; }
		}

		/// <summary>
		/// Returns null always, so no other menu item gets a pointer to the root menu item
		/// (otherwise we would end up in an infinite loop).
		/// </summary>
		public override IMenuItem PreviousItem
		{
			get { return null; }
		}
		
		/// <summary>
		/// Returns null always, so no other menu item gets a pointer to the root menu item
		/// (otherwise we would end up in an infinite loop).
		/// </summary>
		public override IMenuItem NextItem
		{
			get { return null; }
		}
		
		/// <summary>
		/// Returns null always, so no other menu item gets a pointer to the root menu item
		/// (otherwise we would end up in an infinite loop).
		/// </summary>
		public override IMenuItem FastPreviousItem
		{
			get { return null; }
		}
		
		/// <summary>
		/// Returns null always, so no other menu item gets a pointer to the root menu item
		/// (otherwise we would end up in an infinite loop).
		/// </summary>
		public override IMenuItem FastNextItem
		{
			get { return null; }
		}

		/// <summary>
		/// The root always has index 0. Setting the index does nothing.
		/// </summary>
		public override ushort MenuIndex
		{
			get { return 0; }
			set {} 
		}
	}
	#endregion
	#region StringResource
	/// <summary>
	/// Represents an SRAM string resource in memory.
	/// </summary>
	[MonitorNavigation("ANSI String Resource")]
	sealed class StringResourceMemoryObject : DataResourceMemoryObject, IStringResourceMemoryObject
	{
		StringResourceMemoryObject()
		{			
		}
		public StringResourceMemoryObject( string ansiString ) : base( (byte) 0xE0, Encoding.Default.GetBytes( ansiString ) )
		{			
		}

		#region IResource members		
		public override int GetMinSizeToAllocate( IVirtualMemoryManagement virtualMemory )
		{
			// The two bytes reserved here are presumably taken by the resource header, and the
			// payload gets the rest of one page.
			int maximumResourceSize = virtualMemory.PageSize - 2;

			// A payload that is too long is cut down permanently. With 64-byte pages, a 100-byte
			// string keeps 62 bytes and asks for 64.
			if (Payload.Length > maximumResourceSize)
			{
				byte[] newPayload = new byte[maximumResourceSize];
				Array.Copy(Payload, 0, newPayload, 0, maximumResourceSize);
				this.Payload = newPayload; 

				return 2 + maximumResourceSize;
			}
			else
			{
				return 2 + Payload.Length;
			}

		}
		#endregion

		#region monitoring members
		/// <summary>
		/// Gets the ANSI string held by the string resource.
		/// </summary>
		[MonitorProperty("Properties", "ANSI String", false)]
		public string AsciiString
		{
			// Reads back the stored bytes, so after truncation it shows only the shortened text.
			get { return Encoding.Default.GetString( Payload ); }
		}
		#endregion
	}
	#endregion
}
