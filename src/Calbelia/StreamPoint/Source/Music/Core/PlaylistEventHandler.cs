/*
 * Declares the handler signature for events carrying PlaylistEventArgs.
 */
namespace Calbelia.StreamPoint.Source.Music.Core {
    public delegate void PlaylistEventHandler(object sender, PlaylistEventArgs e);
}
