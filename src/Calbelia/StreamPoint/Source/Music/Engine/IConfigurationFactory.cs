/*
 * Exposes one IMusicConfiguration, the root from which application and music-file settings are
 * read.
 */
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IConfigurationFactory
    {
        IMusicConfiguration Configuration
        {
            get;
        }
    }
}
