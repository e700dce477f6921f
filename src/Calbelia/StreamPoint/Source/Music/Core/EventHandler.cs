/*
 * Delegate for handlers that receive an array of integer keys.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
	public delegate void DJListEventHandler(int[] keys);
}
