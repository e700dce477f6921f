/*
 * Run-time view of one music file type: a read-only type string, an enabled flag, and the
 * preferred players as an application-id collection, matching the shape of the music-file
 * configuration.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicFile
    {
        string Type
        {
            get;
        }
        bool Enabled
        {
            get;
            set;
        }
        IMusicApplicationIdCollection PreferedPlayers
        {
            get;
        }
    }
}
