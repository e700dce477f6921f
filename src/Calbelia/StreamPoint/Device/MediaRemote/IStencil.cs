/*
 * Exposes a stencil's string identifier, integer index and row count, all as read-only properties.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public interface IStencil
	{
		string Id { get; }
		int Index { get; }
		int RowCount { get; }
	}
}
