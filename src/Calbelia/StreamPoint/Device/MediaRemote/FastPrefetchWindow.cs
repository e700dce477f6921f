/*
 * Builds and advances a sliding window of upcoming menu items for fast scrolling, following the
 * fast next or previous links of each item's memory object in one fixed direction. The constructor
 * fills the first window from a given item, and Slide continues from the last collected screen.
 * CalculateScreens appends up to NbScreensPerWindow items and moves Threshold forward, keeping the
 * old value in PreviousThreshold. Clean then drops as many screens from the front as Threshold
 * advanced. A clone copies the thresholds, direction and parent menu reference and clones the
 * screen collection.
 */
using System;
using Calbelia.Menu;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote
{

	// FastPrefetchWindow contains the FastPrefech Logic
	internal sealed class FastPrefetchWindow : ICloneable
	{

		#region Private members
		private int				m_previousThreshold;
		private int				m_threshold;

		private IMenuBase		m_parentMenu;
		private	MenuTracker.ScrollingDirection	m_scrollingDirection;
		private	ScreenCollection				m_screens;
		private int				m_nbScreensPerWindow;
		#endregion

		#region Construction

		[NonSerialized]
		static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		private FastPrefetchWindow()
		{
		}


		public FastPrefetchWindow( 
			IMenuItem					menuItem,
			MenuTracker.ScrollingDirection		scrollingDirection
			) 
		{
			Log.MethodEntry(menuItem, scrollingDirection);
			// The window size defaults to four, and CalculateScreens below already reads it, so it
			// must be set before that call.
			m_nbScreensPerWindow=4;
			
			m_scrollingDirection=scrollingDirection;
			m_parentMenu = menuItem.Parent;

			// A threshold of zero also tells CalculateScreens that no full window has been built
			// yet.
			m_threshold = m_previousThreshold = 0;

			m_screens = new ScreenCollection(scrollingDirection);
			
			CalculateScreens(menuItem);
			Log.MethodExit();

		}
		#endregion

		#region Public Methods

		public override String ToString()
		{
			return String.Format("[FastPrefetchWindow: Threshold={0}, Screens={1}, ScrollingDirection={2}]", Threshold, Screens, ScrollingDirection);
		}

		#endregion

		object ICloneable.Clone()
		{
			FastPrefetchWindow fastPrefetchWindow = new FastPrefetchWindow();
			fastPrefetchWindow.m_parentMenu = m_parentMenu;
			fastPrefetchWindow.m_previousThreshold = m_previousThreshold;
			fastPrefetchWindow.m_screens = m_screens.Clone();
			fastPrefetchWindow.m_scrollingDirection = m_scrollingDirection;
			fastPrefetchWindow.m_threshold = m_threshold;
			fastPrefetchWindow.NbScreensPerWindow = NbScreensPerWindow;

			return fastPrefetchWindow;

		}
		public FastPrefetchWindow Clone()
		{
			return (this as ICloneable).Clone() as FastPrefetchWindow;
		}
		#region Properties
		public int						PreviousThreshold	{ get { return m_previousThreshold; }}

		public int						Threshold			{ get { return m_threshold; }}

		// List of Screens
		public ScreenCollection			Screens				{ get { return m_screens; } }
		public MenuTracker.ScrollingDirection	ScrollingDirection  { get { return m_scrollingDirection; } }

		#endregion

		#region Methods

		/// <summary>
		/// Expects at least one screen, since it reads the last one; collection continues after
		/// that item, which is not added again.
		/// </summary>
		public void Slide()
		{
			Log.MethodEntry();

			// Get Last ScreenMemoryObject
			Screen lastScreen = m_screens[m_screens.Count-1];
			IMenuItem lastMenuItem = lastScreen.MenuItem;
			// Calculate next Screens
			CalculateScreens(lastMenuItem);
			
			Log.MethodExit(ToString());
		}

		public void Clean()
		{
			// Removes from the front as many screens as the last CalculateScreens call moved the
			// threshold; for example, moving from 2 to 6 removes four.
			m_screens.RemoveRange(0, m_threshold-m_previousThreshold);
		}


		public int NbScreensPerWindow 
		{ 
			get 
			{
				return m_nbScreensPerWindow;
			} 
			set
			{
				m_nbScreensPerWindow = value;
			}
		}

		#endregion

		#region Private Methods

		private void CalculateScreens(IMenuItem menuItem)
		{
			int i=0;

			// The starting item itself is never added, because the loop steps to its neighbour
			// before adding.
			IMenuMemoryObject fastMenuMemoryObject = (menuItem.Tag as MenuComponentTag).MemoryObject;
			for (i=0;i<NbScreensPerWindow;i++)
			{
				fastMenuMemoryObject = (m_scrollingDirection == MenuTracker.ScrollingDirection.Down)?((fastMenuMemoryObject as IFastMenuItemMemoryObject).FastNextItemMemoryObject):((fastMenuMemoryObject as IFastMenuItemMemoryObject).FastPreviousItemMemoryObject);
				// Stops at the end of the fast chain or at an item already collected, so no item
				// is added twice.
				if (fastMenuMemoryObject == null || m_screens.Contains((fastMenuMemoryObject.MenuComponent as IMenuItem)))
				{
					break;
				}
				m_screens.Add((fastMenuMemoryObject.MenuComponent as IMenuItem));
			}
			
			m_previousThreshold = m_threshold;
			
			// i equals the window size only when the loop ran without breaking; with four screens
			// per window, the first full window sets Threshold to 2 and later ones to 6, 10 and so
			// on.
			if (i == NbScreensPerWindow)
			{
				// The loop reached an end. Slide.
				if(m_threshold==0) 
				{
					// First time the window is created, start at Half Screen
					m_threshold = NbScreensPerWindow/2;
				}
				else
				{
					m_threshold += NbScreensPerWindow;
				}
			}
			else
			{
				// The loop broke somehow. Compute the Real amount of slide.
				if (m_screens.Count > 0)
				{
					// A short window puts Threshold at the Index of the last collected screen.
					m_threshold = m_screens[m_screens.Count-1].Index;
				}
				else
				{
					// Boundaries.
					m_threshold = 0;
				}
			}
		}

		#endregion
	}
}
