/*
 * Wraps a single MusicApplicationIds value; it is the element type returned by the application-id
 * configuration collection's indexer.
 */
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IApplicationIdConfiguration
    {
        Calbelia.StreamPoint.Source.Music.Applications.Core.MusicApplicationIds Id
        {
            get;
        }
    }
}
