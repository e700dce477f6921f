/*
 * A handle that also exposes a name as a read-only string.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using Calbelia.StreamPoint.Base;

    public interface ISystemHandle: IHandle
    {
        string Name
        {
            get;
        }
    }
}
