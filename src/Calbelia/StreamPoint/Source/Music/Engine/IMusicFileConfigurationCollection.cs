/*
 * File-type configurations keyed by type string. Unlike the run-time music file collection, Add
 * returns the created configuration, so callers can fill it in immediately.
 */
using System.Collections.Generic;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicFileConfigurationCollection : System.Collections.IEnumerable
    {
        int Count
        {
            get;
        }
        IMusicFileConfiguration this[string type]
        {
            get;
        }
        IMusicFileConfiguration Add(string type);
        void Remove(string type);
    }
}
