/*
 * A sealed StateCollection that adds no members of its own.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Engine
{
    public sealed class SystemStates : Calbelia.StreamPoint.Base.StateCollection
    {
        public SystemStates()
        {
        }
    }
}
