/*
 * Music file types keyed by their type string. Contains, the indexer, Add and Remove all take that
 * string, and a Changed event is available to listeners.
 */
using System;
using System.Collections.Generic;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicFileCollection : System.Collections.IEnumerable
    {
        int Count
        {
            get;
        }
        bool Contains(string type);
        IMusicFile this[string type]
        {
            get;
        }
        void Add(string type);
        void Remove(string type);
        event EventHandler Changed;
    }
}
