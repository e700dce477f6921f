/*
 * Ordered list of application ids. The indexer returns wrapped configurations, but Add, Insert and
 * Remove take the raw MusicApplicationIds value.
 */
using System.Collections.Generic;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IApplicationIdConfigurationCollection : System.Collections.IEnumerable
    {
        int Count
        {
            get;
        }
        IApplicationIdConfiguration this[int index]
        {
            get;
        }
        void Clear();
        void Add(MusicApplicationIds id);
        /// <summary>
        /// Insert places an id at a given position, so callers control the order of the list.
        /// </summary>
        void Insert(int index, MusicApplicationIds id);
        void Remove(MusicApplicationIds id);
    }
}
