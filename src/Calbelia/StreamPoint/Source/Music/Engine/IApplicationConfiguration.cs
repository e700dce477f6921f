/*
 * Per-application settings: an application id, a launch-on-start flag, launch and exit timeouts as
 * plain ints with no stated unit, and nested library and player configurations. Every member here
 * is read-only, so the only setters reachable from it sit on the nested configurations.
 */
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IApplicationConfiguration
    {
        MusicApplicationIds Id
        {
            get;
        }
        bool LaunchOnStart
        {
            get;
        }
        int LaunchTimeout
        {
            get;
        }
        int ExitTimeout
        {
            get;
        }
        ILibraryConfiguration LibraryConfiguration
        {
            get;
        }
        IPlayerConfiguration PlayerConfiguration
        {
            get;
        }
    }
}
