using System;
using System.Collections;
using Calbelia.Collections;
using Calbelia.Menu;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// One screen of a fast-scroll window: the fast item that starts it, its position in the
	/// window since the window was made (1 for the first screen added), and the pages that show
	/// the screen's rows in the scrolling direction.
	/// </summary>
	internal sealed class Screen
	{
		private IMenuItem m_menuItem;
		private int m_index;
		private MenuTracker.ScrollingDirection m_scrollingDirection;

		public Screen(IMenuItem menuItem, int index, MenuTracker.ScrollingDirection scrollingDirection)
		{
			m_menuItem = menuItem;
			m_index = index;
			m_scrollingDirection = scrollingDirection;
		}

		public IMenuItem MenuItem { get { return m_menuItem; } }
		public int Index { get { return m_index; } }

		public Set MemoryPages
		{
			get
			{
				int rowCount = (m_menuItem.Parent.Tag as MenuComponentTag).Stencil.RowCount;
				bool down = m_scrollingDirection == MenuTracker.ScrollingDirection.Down;
				return new PagePredictor().GetSiblingMenuItemMemoryPages(m_menuItem, down ? 0 : rowCount, down ? rowCount : 0);
			}
		}

		public override string ToString()
		{
			return String.Format("[Screen {0}: {1}]", m_index, m_menuItem);
		}
	}

	/// <summary>
	/// The screens of a fast-scroll window in the order they were added, found by position or by
	/// their menu item.
	/// </summary>
	internal sealed class ScreenCollection : IEnumerable
	{
		private ArrayList m_screens = new ArrayList();
		private int m_addedCount;
		private MenuTracker.ScrollingDirection m_scrollingDirection;

		public ScreenCollection(MenuTracker.ScrollingDirection scrollingDirection)
		{
			m_scrollingDirection = scrollingDirection;
		}

		public int Count { get { return m_screens.Count; } }

		public Screen this[int index] { get { return m_screens[index] as Screen; } }

		public Screen this[IMenuItem menuItem]
		{
			get
			{
				foreach (Screen screen in m_screens)
				{
					if (screen.MenuItem == menuItem)
					{
						return screen;
					}
				}
				return null;
			}
		}

		public void Add(IMenuItem menuItem)
		{
			m_screens.Add(new Screen(menuItem, ++m_addedCount, m_scrollingDirection));
		}

		public bool Contains(IMenuItem menuItem)
		{
			return this[menuItem] != null;
		}

		public void RemoveRange(int index, int count)
		{
			m_screens.RemoveRange(index, Math.Min(count, m_screens.Count - index));
		}

		public ScreenCollection Clone()
		{
			ScreenCollection clone = new ScreenCollection(m_scrollingDirection);
			clone.m_screens = (ArrayList) m_screens.Clone();
			clone.m_addedCount = m_addedCount;
			return clone;
		}

		public IEnumerator GetEnumerator()
		{
			return m_screens.GetEnumerator();
		}

		public override string ToString()
		{
			return String.Format("[ScreenCollection: Count={0}]", m_screens.Count);
		}
	}
}
