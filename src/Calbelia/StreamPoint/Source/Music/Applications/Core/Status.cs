/*
 * States a music player reports; the last line's names are aliases sharing earlier values.
 */
namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	public enum Status
	{
		Stopped,
		Paused,
		Playing,
		Finished,
		Error,
		Stopping,
		Undefined,
		IsStopped = Stopped, IsPaused = Paused, IsPlaying = Playing, Started = Playing, Ended = Finished, PlaybackError = Error
	}
}
