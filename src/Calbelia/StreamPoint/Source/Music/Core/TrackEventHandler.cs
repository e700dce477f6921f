/*
 * Declares the handler signature for events carrying TrackEventArgs.
 */
namespace Calbelia.StreamPoint.Source.Music.Core {
    public delegate void TrackEventHandler(object sender, TrackEventArgs e);
}
