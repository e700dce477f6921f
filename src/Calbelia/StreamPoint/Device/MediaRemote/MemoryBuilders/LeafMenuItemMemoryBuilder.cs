/*
 * Supplies the leaf-item step of the menu building in MenuMemoryBuilder. It creates a leaf menu
 * item, pairs it with a memory object, attaches the build context as a tag and reserves device
 * memory for it. The class is not sealed, and RoomLeafMenuItemMemoryBuilder extends it.
 */
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for LeafMenuItemMemoryBuilder.
	/// </summary>
    internal class LeafMenuItemMemoryBuilder : MenuMemoryBuilder
    {
        #region Constructors
        //------------------------
        protected LeafMenuItemMemoryBuilder()
		{
		}
        //------------------------
        public LeafMenuItemMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
		#endregion
		
		#region Build Leaf Menu Item and Memory Object
		protected override IMenuBase CreateMenuComponent(ICharacterMapResource characterMap, IAttributeList attributes, IBindingList bindingList, IStencil stencil, IItem sourceItem, int menuDepth, string menuId)
		{
			ILeafMenuItem leafMenuItem = Calbelia.Menu.RootMenu.CreateLeaf();

			// The memory object receives a delegate to the inherited CalculateFastMenuItem, bound
			// to this builder instance.
			ILeafMenuItemMemoryObject leafMenuItemMemoryObject = new LeafMenuItemMemoryObject(leafMenuItem, new CalculateFastMenuItemDelegate(this.CalculateFastMenuItem));
		
			// The tag must be set before Reserve below, because the reservation priority is read
			// from it. A null source item stores a null handle.
			leafMenuItem.Tag = new MenuComponentTag((IMenuMemoryObject) leafMenuItemMemoryObject, characterMap, attributes, bindingList, stencil, sourceItem != null ? sourceItem.Handle : null, menuId, menuDepth);
		
			leafMenuItemMemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, (leafMenuItem.Tag as MenuComponentTag).VmPriority);
		
			return leafMenuItem;
		}
		#endregion
	}
}
