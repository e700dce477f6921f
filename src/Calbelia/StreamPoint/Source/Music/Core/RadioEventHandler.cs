/*
 * Declares the handler signature for events carrying RadioEventArgs.
 */
namespace Calbelia.StreamPoint.Source.Music.Core {
    public delegate void RadioEventHandler(object sender, RadioEventArgs e);
}
