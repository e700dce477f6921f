/*
 * Declares page prediction: implementations return the memory pages behind a menu item's
 * ancestors, a menu's descendants down to a given depth, or a window of siblings above and below
 * an item.
 */
#region System
using System.Collections;
#endregion
#region Calbelia
using Calbelia.Collections;
using Calbelia.Menu;
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
    /// <summary>
    /// This is the interface for page prediction, used by fast scrolling.
    /// </summary>
    public interface IPagePrediction
    {
		Set GetAncestorMenuMemoryPages(IMenuItem menuItem);
		Set GetDescendantsMenuItemMemoryPages(IMenuBase menu, int depth);
	    Set GetSiblingMenuItemMemoryPages(IMenuItem menuItem, int aboveMenuItemCount, int belowMenuItemCount);
    	ArrayList GetSiblingMenuItemMemoryPages(
			IMenuItem menuItem, 
			int aboveMenuItemCount, 
			int belowMenuItemCount,
			MenuItemSortOrder sortOrder);
    }
}
