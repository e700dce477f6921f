/*
 * A handle with a settable integer key; the Key setter in KeyedItem writes through to it.
 */
namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// IKeyedHandle
	//--------------------------------------------------------------------------------
	public interface IKeyedHandle : Calbelia.StreamPoint.Base.IHandle
	{
		int Key{ get; set; }
	}
}
