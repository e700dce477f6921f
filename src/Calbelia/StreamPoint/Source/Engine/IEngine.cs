namespace Calbelia.StreamPoint.Source.Engine
{
    using Calbelia.StreamPoint.Source.Core;

    /// <summary>
    /// Interface of the audio engine.
    /// The engine is the brain of the Source component and controls/handle
    /// sound playback of StreamPoint System.
    /// </summary>
    public interface IEngine : ISource
    {
        /// <summary>
        /// Controller for outputs, volume and sources.
        /// </summary>
        ISoundController SoundController
        {
            get;
        }
    }
}
