namespace Calbelia.StreamPoint.Source.Engine
{
    using System;
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Source.Engine.DataProviders;

    /// <summary>
    /// A delegate defining a method being executed after the audio outputs are refreshed
    /// </summary>
    public delegate void AudioOutputsRefreshedDelegate();

    /// <summary>
    /// The sound controller is the brain for audio management on PC for StreamPoint.
    /// To manage the portable playback:
    ///   - select the appropriate audio output (inc local pc)
    ///   - select the volume
    ///   - select the audio source    
    /// </summary>
    public interface ISoundController : IDisposable
    {
        /// <summary>
        /// Raise when the audio output list is refreshed
        /// </summary>
        event AudioOutputsRefreshedDelegate AudioOutputsRefreshed;

        /// <summary>
        /// Gets the list of available audio output devices
        /// </summary>
        AudioOutputs AudioOutputs
        {
            get;
        }

        /// <summary>
        /// Combined volume level applied to all current outputs.
        /// </summary>
        double GlobalVolumeLevel
        {
            get;
            set;
        }
        
        /// <summary>
        /// Returns the current audio source.
        /// </summary>
        IAudioSource CurrentSource
        {
            get;
        }

        /// <summary>
        /// Sink of the currently selected output that playback streams to.
        /// </summary>
        IAudioSink CurrentAudioSink
        {
            get;
        }

        /// <summary>
        /// Returns all volumes used (for setting level etc.)
        /// </summary>
        IVolume[] AllVolumes
        {
            get;
        }

        bool Mute
        {
            get;
            set;
        }

        /// <summary>
        /// Whether sound also plays on this computer's own output.
        /// </summary>
        bool LocalPcPlaybackEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Initialize the sound controller (including loading settings)
        /// </summary>
        void Init();

        /// <summary>
        /// Resets the current audio source.
        /// </summary>
        void ResetSource();

        /// <summary>
        /// Makes the given source current, replacing any previous one.
        /// </summary>
        void SetSource(IAudioSource source);

        /// <summary>
        /// Changes the current audio output.
        /// </summary>
        /// <param name="output">The new audio output.</param>
        /// <param name="enabled">true is to be added, false removed.</param>
        /// <returns>Returns true when the audio output was successfully changed.</returns>
        bool SetOutput(IAudioOutput output, bool enabled);

        /// <summary>
        /// Enters the mode where the remote control drives this computer; ExitPCControlMode leaves
        /// it.
        /// </summary>
        void EnterPCControlMode();

        void ExitPCControlMode();

        /// <summary>
        /// Adjust the global volume that is linked to all current audio output by a given step.
        /// </summary>
        void GlobalVolumeUp();

        /// <summary>
        /// Adjust the global volume that is linked to all current audio output by a given step.
        /// </summary>
        void GlobalVolumeDown();

        void Play();

        void Stop();

        /// <summary>
        /// ResumePlay and SuspendPlay pause and restart without dropping the current source, unlike
        /// Play and Stop.
        /// </summary>
        void ResumePlay();

        void SuspendPlay();

        /// <summary>
        /// Lets listeners update the displayed name of a renamed output.
        /// </summary>
        void NotifyAudioOutputRenamed(IAudioOutput audioOutput);

        /// <summary>
        /// Binds the remote control used for volume and mute commands.
        /// </summary>
        void RegisterDevice(IMediaRemoteControl mediaRemoteControl);
    }
}
