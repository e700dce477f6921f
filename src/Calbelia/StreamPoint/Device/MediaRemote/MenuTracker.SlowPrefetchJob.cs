using Calbelia.Menu;
using Calbelia.StreamPoint.Threading;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal sealed partial class MenuTracker
	{
		private partial class SlowPrefetchJob
		{
			/// <summary>
			/// A job that loads the pages of the items lowIndex..highIndex around mediumIndex in
			/// menuItem's list, moving in scrollingDirection.
			/// </summary>
			public SlowPrefetchJob( MenuTracker menuTracker, IMenuItem menuItem, int lowIndex, int mediumIndex, int highIndex, ScrollingDirection scrollingDirection )
				: base( string.Format( "{0}-{1}-{2}", lowIndex, mediumIndex, highIndex ) )
			{
				m_menuTracker = menuTracker;
				m_menuItem = menuItem;
				m_lowIndex = lowIndex;
				m_mediumIndex = mediumIndex;
				m_highIndex = highIndex;
				m_scrollingDirection = scrollingDirection;
			}
		}
	}
}
