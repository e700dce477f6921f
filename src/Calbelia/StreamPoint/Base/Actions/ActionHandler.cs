/*
 * Declares the callback signature that receives an ActionItem when invoked.
 */
namespace Calbelia.StreamPoint.Base.Actions
{
	#region ActionHandler
	public delegate void ActionHandler(ActionItem actionItem);
	#endregion
}
