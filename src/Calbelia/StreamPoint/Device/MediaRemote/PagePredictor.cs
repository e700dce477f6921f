using System;
using System.Collections;
using Calbelia.Collections;
using Calbelia.Menu;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// Says which memory pages a menu position needs: the pages of the item's menu and of every
	/// menu above it, of the siblings around it, and of the items below it. An item whose tag has
	/// no memory object yet adds nothing.
	/// </summary>
	public sealed class PagePredictor : IPagePrediction
	{
		public Set GetAncestorMenuMemoryPages(IMenuItem menuItem)
		{
			Set pages = new Set();
			AddPages(pages, menuItem);
			IMenuBase ancestor = menuItem.Parent;
			while (ancestor != null)
			{
				AddPages(pages, ancestor);
				IMenuItem ancestorItem = ancestor as IMenuItem;
				ancestor = ancestorItem != null ? ancestorItem.Parent : null;
			}
			return pages;
		}

		public Set GetDescendantsMenuItemMemoryPages(IMenuBase menu, int depth)
		{
			Set pages = new Set();
			if (depth <= 0)
			{
				return pages;
			}
			foreach (IMenuItem item in menu.Items)
			{
				AddPages(pages, item);
				pages.Add(GetDescendantsMenuItemMemoryPages(item, depth - 1));
			}
			return pages;
		}

		public Set GetSiblingMenuItemMemoryPages(IMenuItem menuItem, int aboveMenuItemCount, int belowMenuItemCount)
		{
			Set pages = new Set();
			pages.Add(GetSiblingMenuItemMemoryPages(menuItem, aboveMenuItemCount, belowMenuItemCount, MenuItemSortOrder.AscendingNearestItemFirst));
			return pages;
		}

		/// <summary>
		/// NearestItemFirst takes the item, then alternately the next item below and above it;
		/// AscendingNearestItemFirst the item, then those below, then those above; Descending the
		/// item, then those above, then those below; NearestItemLast is NearestItemFirst reversed.
		/// Each page is listed once, where its first item puts it.
		/// </summary>
		public ArrayList GetSiblingMenuItemMemoryPages(IMenuItem menuItem, int aboveMenuItemCount, int belowMenuItemCount, MenuItemSortOrder sortOrder)
		{
			IMenuItemCollection items = menuItem.Parent.Items;
			int index = menuItem.Index;
			int low = Math.Max(0, index - aboveMenuItemCount);
			int high = Math.Min(items.Count - 1, index + belowMenuItemCount);

			ArrayList order = new ArrayList();
			order.Add(index);
			switch (sortOrder)
			{
				case MenuItemSortOrder.AscendingNearestItemFirst:
					for (int i = index + 1; i <= high; i++) order.Add(i);
					for (int i = index - 1; i >= low; i--) order.Add(i);
					break;
				case MenuItemSortOrder.DescendingNearestItemFirst:
					for (int i = index - 1; i >= low; i--) order.Add(i);
					for (int i = index + 1; i <= high; i++) order.Add(i);
					break;
				default:
					for (int distance = 1; index + distance <= high || index - distance >= low; distance++)
					{
						if (index + distance <= high) order.Add(index + distance);
						if (index - distance >= low) order.Add(index - distance);
					}
					if (sortOrder == MenuItemSortOrder.NearestItemLast) order.Reverse();
					break;
			}

			ArrayList pages = new ArrayList();
			foreach (int i in order)
			{
				if (i < 0 || i >= items.Count)
				{
					continue;
				}
				Set itemPages = new Set();
				AddPages(itemPages, items[i]);
				foreach (object page in itemPages)
				{
					if (!pages.Contains(page))
					{
						pages.Add(page);
					}
				}
			}
			return pages;
		}

		private static void AddPages(Set pages, IMenuBase menu)
		{
			MenuComponentTag tag = menu.Tag as MenuComponentTag;
			if (tag != null && tag.MemoryObject != null)
			{
				pages.Add(tag.MemoryObject.Pages);
			}
		}
	}
}
