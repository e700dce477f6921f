/*
 * Pairs a view with an integer index in one internal holder object.
 */
namespace Calbelia.StreamPoint.Core.UI
{
	internal class ViewIndexPair
	{
		public ViewBase view;
		public int		index;

		public ViewIndexPair(ViewBase aView, int aIndex)
			{
			view	= aView;
			index	= aIndex;
		}
	}
}
