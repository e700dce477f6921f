/*
 * Contract for an item that exposes a readable and writable integer key.
 */
namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// IKeyedItem
	//--------------------------------------------------------------------------------
	public interface IKeyedItem
	{
		int Key{ get; set; }
	}
}
