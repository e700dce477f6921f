using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// ItemHandler
	//--------------------------------------------------------------------------------
	public delegate void ItemHandler(object sender, IItem item);
}
