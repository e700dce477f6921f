/*
 * Base for memory objects that wrap a menu component and link it to its neighbours. Previous and
 * next items come from the component seen as an IMenuItem, and each neighbour's memory object is
 * found through that item's MenuComponentTag; an item with no Tag yet gives null. Separate
 * overridden neighbour fields can be set by other code and are not read here. Pointer slot
 * addresses default to -1, and subclasses supply real offsets. A static Null object of size 0 that
 * writes nothing can stand in where a branch has no next item.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
	using Calbelia.StreamPoint.Device.Vmm;
	using System.ComponentModel;
	using Calbelia.Menu;
    using Calbelia.Diagnostics.DesignByContract;
	using System.Security.Policy;

    #region Menu memory view actions

    // These monitor actions attach to the class declared below; the region directives around them
    // only group text and do not change what the attributes apply to.
    [MonitorAction("Delete", "DeleteMenuItem")]
    [MonitorAction("Search", "PerformSearch")]

    #endregion
    /// <summary>
    /// A base class for menu memory objects:
    /// This object encapsulates a menu component and can allocate and write
    /// the needed memory from/into the <see cref="VirtualMemory"/>.
    /// </summary>
    internal abstract class MenuMemoryObjectBase : MemoryBlock, IMenuMemoryObject
    {
        #region Fields
        private IMenuBase m_menuComponent;
        private IMenuMemoryObject m_overridenPreviousItemMemoryObject;
        private IMenuMemoryObject m_overridenNextItemMemoryObject;

        #endregion

        #region Construction

        protected MenuMemoryObjectBase(IMenuBase menuComponent)
        {
            MenuComponent = menuComponent;
        }

        protected MenuMemoryObjectBase()
        {
        }

        #endregion

        #region Properties: IMenuMemoryObject Members

        /// <inheritdoc/>
        [ReadOnly(true)]
        public virtual IMenuBase MenuComponent
        {
            get
            {
                return m_menuComponent;
            }
            set
            {
                m_menuComponent = value;
            }
        }

        /// <inheritdoc/>
        public virtual IMenuItem PreviousItem
        {
            get
            {
                return (MenuComponent as IMenuItem).PreviousItem;
            }
        }

        /// <inheritdoc/>
        [MonitorProperty("Properties", "Previous Item", false)]
        public virtual IMenuMemoryObject PreviousItemMemoryObject
        {
            get
            {
                // A neighbour with a null Tag has no memory object attached yet and is reported as
                // null.
                if (PreviousItem == null || PreviousItem.Tag == null)
                {
                    return null;
                }

                return (PreviousItem.Tag as MenuComponentTag).MemoryObject;
            }
        }

        /// <inheritdoc/>
        [MonitorProperty("Properties", "Overriden Previous Item", false)]
        public IMenuMemoryObject OverridenPreviousItemMemoryObject
        {
            get
            {
                return m_overridenPreviousItemMemoryObject;
            }
            set
            {
                m_overridenPreviousItemMemoryObject = value;
            }
        }

        /// <inheritdoc/>
        public virtual int PreviousItemPointerVirtualAddress
        {
            // -1 means this layout has no slot for a previous-item pointer; subclasses that have
            // one override it.
            get
            {
                return -1;
            }
        }

        /// <inheritdoc/>
        public virtual IMenuItem NextItem
        {
            get
            {
                return (MenuComponent as IMenuItem).NextItem;
            }
        }

        /// <inheritdoc/>
        [MonitorProperty("Properties", "Next Item", false)]
        public virtual IMenuMemoryObject NextItemMemoryObject
        {
            get
            {
                if (NextItem == null || NextItem.Tag == null)
                {
                    return null;
                }

                return (NextItem.Tag as MenuComponentTag).MemoryObject;
            }
        }

        [MonitorProperty("Properties", "Overriden Next Item", false)]
        public IMenuMemoryObject OverridenNextItemMemoryObject
        {
            get
            {
                return m_overridenNextItemMemoryObject;
            }
            set
            {
                m_overridenNextItemMemoryObject = value;
            }
        }

        /// <inheritdoc/>
        public virtual int NextItemPointerVirtualAddress
        {
            get
            {
                return -1;
            }
        }

        /// <inheritdoc/>
        public int Attribute0VirtualAddress
        {
            get
            {
                // -1 unless the block is reserved and a subclass gives an offset of 0 or more;
                // with VirtualAddress 0x120 and offset 3 the result is 0x123.
                if (!IsReserved || Attribute0Offset < 0)
                {
                    return -1;
                }
                return VirtualAddress + Attribute0Offset;
            }
        }

        #endregion

        #region Properties: Protected

        protected virtual int Attribute0Offset
        {
            get
            {
                return -1;
            }
        }

        #endregion

        #region Properties: Public
        /// <summary>
        /// This memory object is used to override <see cref="BranchMemoryObject.NextMemoryObject"/>,
        /// if the next item of the last item of a <see cref="Folder"/> or <see cref="Level"/> is null.
        /// </summary>
        public static IMenuMemoryObject Null
        {
            // Each read creates a new instance, so two reads never return the same object and
            // reference comparison between them fails.
            get
            {
                return new NullMenuMemoryObjectBase();
            }
        }
        #endregion

        #region Nested: NullMenuComponentMemoryObject

        private class NullMenuMemoryObjectBase : MenuMemoryObjectBase
        {
            public NullMenuMemoryObjectBase()
            {
            }

            public override int Size
            {
                get
                {
                    return 0;
                }
            }

            public override void Write()
            {
            }
        }

        #endregion
    }
}
