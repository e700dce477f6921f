namespace Calbelia.StreamPoint.Source.Engine
{
    /// <summary>
    /// Kind of change that happened to an audio output.
    /// </summary>
    public enum AudioOutputChangeFlag
    {
        /// <summary>
        /// Values are explicit, so reordering members does not change stored or compared numbers.
        /// </summary>
        Added = 0,
        Removed = 1,
        Changed = 2,
        Renamed = 3,
    }

    /// <summary>
    /// A delegate defining a method being executed when an audio output is changed
    /// </summary>
    public delegate void AudioOutputChangedDelegate(IAudioOutput output, AudioOutputChangeFlag changeFlag);
}
