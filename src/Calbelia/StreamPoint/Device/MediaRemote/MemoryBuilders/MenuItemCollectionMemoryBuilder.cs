/*
 * Supplies the submenu step of the menu building in MenuMemoryBuilder. It creates a submenu item
 * and pairs it with a SubmenuMenuItemMemoryObject holding a delegate to this builder's
 * CalculateFastMenuItem. It then tags the item with its build context and reserves device memory,
 * in the same order as the leaf builder.
 */
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for MenuItemCollectionMemoryBuilder.
	/// </summary>
	internal sealed class MenuItemCollectionMemoryBuilder : MenuMemoryBuilder
    {
		#region Constructors
        //------------------------
        private MenuItemCollectionMemoryBuilder()
		{
		}
        //------------------------
        public MenuItemCollectionMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
	
		#endregion

		#region Build Menu Item Collection and Memory Object
		protected override IMenuBase CreateMenuComponent(ICharacterMapResource characterMap, IAttributeList attributes, IBindingList bindingList, IStencil stencil, IItem sourceItem, int menuDepth, string menuId)
		{
			ISubmenuMenuItem submenuMenuItem = Calbelia.Menu.RootMenu.CreateSubmenu();

			IMenuItemCollectionMemoryObject submenuMenuItemMemoryObject = new SubmenuMenuItemMemoryObject(submenuMenuItem, new CalculateFastMenuItemDelegate(this.CalculateFastMenuItem));
		
			// A null source item stores a null handle in the tag.
			submenuMenuItem.Tag = new MenuComponentTag((IMenuMemoryObject) submenuMenuItemMemoryObject, characterMap, attributes, bindingList, stencil, (sourceItem != null ? sourceItem.Handle : null), menuId, menuDepth);
		
			// The priority comes from the tag assigned just above, so that assignment must stay
			// first.
			submenuMenuItemMemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, (submenuMenuItem.Tag as MenuComponentTag).VmPriority);
		
			return submenuMenuItem;
		}
		#endregion
	}
}
