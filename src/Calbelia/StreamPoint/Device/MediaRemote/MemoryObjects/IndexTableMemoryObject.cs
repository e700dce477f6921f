/*
 * Writes the main index table, 9 bytes at virtual address 0 holding three 3-byte pointers: the
 * root menu's memory object, the character map resource and the permanent bindings. The last two
 * are optional and written as the null pointer when absent. Reserve must put the table at the very
 * start of page 0, and Free releases the three attached objects before the table itself.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    using Calbelia.StreamPoint.Device.Vmm;
    using Calbelia.Diagnostics.DesignByContract;
    using System;
	using System.ComponentModel;
    using System.Collections;

    /// <summary>
    /// A memory object that handles the index table.
    /// </summary>
    [MonitorNavigation("Index Table")]
    internal sealed class IndexTableMemoryObject : MemoryBlock, IIndexTableMemoryObject
    {
        /// <summary>
        /// The index table represented by this memory object.
        /// </summary>
        private IIndexTable m_indexTable;

        private IndexTableMemoryObject()
        {
        }

        public IndexTableMemoryObject(IIndexTable indexTable)
        {
            m_indexTable = indexTable;
        }

        #region Methods: IMemoryBlock Memebers

        /// <inheritdoc/>
        public override int Size
        {
            get
            {
                // 3 bytes for root menu, 3 bytes for character map, 3 bytes for permanent bindings.
                return 3 + 3 + 3;
            }
        }

        /// <inheritdoc/>
        public override void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
        {
            int allocatedSize;

            lock (virtualMemory.SyncRoot)
            {
                // Allocates unconditionally with the fixed 9-byte size; there is no check for an
                // existing mapping here.
                Pointer = virtualMemory.Allocate(priority, Size, out allocatedSize);
                // The table only works as an entry point at offset 0 of the page at base address
                // 0, so any other placement fails this contract check before the page is reserved.
                Require.IsTrue(Pointer.Page.VirtualBaseAddress == 0 && 0 == Pointer.Offset, "Main index table should be at index 0 in page 0.");
                Pointer.Page.Reserve(this);
            }
        }

        /// <inheritdoc/>
        public override void Write()
        {
            // The root menu pointer has no null fallback, unlike the two optional pointers that
            // follow.
            Pointer.Page.Write(this, 0, (byte[])RootMenuMemoryObject.Pointer);
            Pointer.Page.Write(this, 3, CharacterMapMemoryObject != null ? (byte[])CharacterMapMemoryObject.Pointer : (byte[])Pointer.Null);
			Pointer.Page.Write(this, 6, PermanentBindingsMemoryObject != null ? (byte[])PermanentBindingsMemoryObject.Pointer : (byte[])Pointer.Null);
        }

        /// <inheritdoc/>
        public override void Free()
        {
            // Attached objects are freed before the table's own space, and the optional ones only
            // when present.
            RootMenuMemoryObject.Free();
            if (CharacterMapMemoryObject != null)
                CharacterMapMemoryObject.Free();
			if (PermanentBindingsMemoryObject != null)
				PermanentBindingsMemoryObject.Free();

            Pointer.Page.Free(this);
            Pointer = Pointer.Null;
        }
        #endregion

        #region Methods: IIndexTableMemoryObject Members

        /// <inheritdoc/>
        public IIndexTable IndexTable
        {
            get
            {
                return m_indexTable;
            }
        }

		#endregion

		#region Methods: Monitor
		[MonitorProperty("Properties", "Root Menu", false), ReadOnly(true)]
		public IMenuItemCollectionMemoryObject RootMenuMemoryObject
		{
			get
			{
                // The root menu's memory object is reached through its Tag, which must be a
                // MenuComponentTag whose MemoryObject is a menu item collection.
                return ((((IndexTable.RootMenu as Calbelia.Menu.IMenuBase).Tag)) as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject;
			}
		}

		[MonitorProperty("Properties", "Character Map Resource", false), ReadOnly(true)]
		public IResourceMemoryObject CharacterMapMemoryObject
		{
			get
			{
                if (IndexTable.CharacterMap == null)
                    return null;

                return IndexTable.CharacterMap.MemoryObject as IResourceMemoryObject;
			}
		}

		[MonitorProperty("Properties", "Permanent Bindings", false), ReadOnly(true)]
		public IMemoryBlock PermanentBindingsMemoryObject
		{
			get
			{
				if (IndexTable.PermanentBindings == null)
					return null;

				return IndexTable.PermanentBindings.MemoryObject;
			}
		}

		[MonitorCollection("Attached Objects")]
		private IMemoryBlock[] AttachedObjects
		{
			get
			{
				// The list always has three entries; a missing character map or permanent bindings
				// appears as a null entry.
				ArrayList objects = new ArrayList();
				objects.Add(RootMenuMemoryObject);
				objects.Add(CharacterMapMemoryObject);
				objects.Add(PermanentBindingsMemoryObject);

				return objects.ToArray(typeof (IMemoryBlock)) as IMemoryBlock[];
			}
		}
		#endregion
	}
}
