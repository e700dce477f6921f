/*
 * Declares the delegate signature for start-up events that carry StartUpEventArgs.
 */
namespace Calbelia.StreamPoint.Runtime
{
	public delegate void StartUpEventHandler(object sender, StartUpEventArgs event_args);
}
