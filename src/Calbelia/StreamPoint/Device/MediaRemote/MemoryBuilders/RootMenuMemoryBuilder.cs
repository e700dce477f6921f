/*
 * Supplies the root step of the menu building in MenuMemoryBuilder. It constructs a new root menu
 * directly, wraps it in a RootMenuMemoryObject and tags it with the build context. It then
 * reserves device memory at the tag's priority.
 */
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	internal sealed class RootMenuMemoryBuilder : MenuMemoryBuilder
    {
		#region Constructors
        //------------------------
        private RootMenuMemoryBuilder()
		{
		}
        //------------------------
        public RootMenuMemoryBuilder(IMediaRemoteDevice mediaRemote) : base(mediaRemote)
		{
		}
		#endregion
	
		#region Build Root Menu and Memory Object
		protected override IMenuBase CreateMenuComponent(ICharacterMapResource characterMap, IAttributeList attributes, IBindingList bindingList, IStencil stencil, IItem sourceItem, int menuDepth, string menuId)
		{
			IRootMenu rootMenu = new Calbelia.Menu.RootMenu();

			// Unlike the leaf and submenu builders, the root memory object gets no
			// CalculateFastMenuItem delegate.
			IMenuItemCollectionMemoryObject rootMenuMemoryObject = new RootMenuMemoryObject(rootMenu);
		
			rootMenu.Tag = new MenuComponentTag((IMenuMemoryObject) rootMenuMemoryObject, characterMap, attributes, bindingList, stencil, (sourceItem != null ? sourceItem.Handle : null), menuId, menuDepth);
		
			// Reads the priority from the tag just set, so the tag assignment must come first.
			rootMenuMemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, (rootMenu.Tag as MenuComponentTag).VmPriority);
		
			return rootMenu;
		}
		#endregion
	}
}
