/*
 * A named system handle that also gives access to one audio output.
 */
namespace Calbelia.Source.Engine.Source.Application.DataProviders
{
    using Calbelia.StreamPoint.Source.Engine;

    public interface IAudioOutputHandle : ISystemHandle
    {
        IAudioOutput AudioOutput
        {
            get;
        }
    }
}
