/*
 * Declares callbacks for a single state change and for collection changes.
 */
namespace Calbelia.StreamPoint.Base
{
	#region StateCollection
	public delegate void StateChangeHandler(BaseState state);

	public delegate void StateCollectionChangeHandler();
	#endregion
}
