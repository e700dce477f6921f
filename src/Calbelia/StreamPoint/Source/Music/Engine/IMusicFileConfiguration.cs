/*
 * Stored settings for one file type: the type string, an enabled flag, and an ordered, editable
 * list of preferred player ids.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicFileConfiguration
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
        IApplicationIdConfigurationCollection PreferedPlayerConfigurations
        {
            get;
        }
    }
}
