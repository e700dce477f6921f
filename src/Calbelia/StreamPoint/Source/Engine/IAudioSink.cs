/*
 * A volume that also exposes a friendly name and an associated mixer.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using Calbelia.StreamPoint.IO;

    public interface IAudioSink : IVolume
    {
        string FriendlyName
        {
            get;
        }

        IMixer Mixer
        {
            get;
        }
    }
}
