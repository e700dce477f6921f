/*
 * Builds a leaf menu item the way its base class does, then checks it according to the source
 * item's Enabled property and gives it a lozenge check mark.
 */
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	internal sealed class RoomLeafMenuItemMemoryBuilder : LeafMenuItemMemoryBuilder
	{
		#region Constructors
		//------------------------
		private RoomLeafMenuItemMemoryBuilder()
		{
		}
		//------------------------
		public RoomLeafMenuItemMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
		#endregion

		#region Build Value Menu Item
		protected override IMenuBase DoBuildMenuComponent(XmlVarNode menuNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			IMenuBase menu = base.DoBuildMenuComponent(menuNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable) as IMenuItem;

			// The source item must implement IPropertyCollection or the explicit cast throws. The
			// item is checked only when Enabled equals true.ToString(), which is "True".
			menu.Checked = ((IPropertyCollection) sourceItem)["Enabled"] == true.ToString();

			(menu.Tag as MenuComponentTag).CheckMark = Icons.Lozenge;

			return menu;
		}
		#endregion
	}
}
