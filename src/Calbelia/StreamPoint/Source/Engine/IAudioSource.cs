/*
 * An adjustable volume that streams either to a default or a given mixer.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using Calbelia.StreamPoint.IO;

    public interface IAudioSource : IVolume
    {
        string CurrentAudioSink
        {
            get;
        }

        void StreamToDefault();

        bool StreamTo(IMixer target);
    }
}
