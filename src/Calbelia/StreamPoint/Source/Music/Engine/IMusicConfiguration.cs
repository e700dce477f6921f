/*
 * Root music settings: an array with one configuration per application, the music-file
 * configurations, and the shuffle artist-variety flag. Save is the only method.
 */
namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicConfiguration
    {
        IApplicationConfiguration[] ApplicationConfigurations
        {
            get;
        }
        IMusicFileConfigurationCollection MusicFileConfigurations
        {
            get;
        }
        bool ShuffleMaximizeArtistVariety
        {
            get;
            set;
        }
        void Save();
    }
}
