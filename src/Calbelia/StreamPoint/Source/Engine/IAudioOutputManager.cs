namespace Calbelia.StreamPoint.Source.Engine
{
    using System;

    using Calbelia.StreamPoint.IO;

    /// <summary>
    /// Manages the selection of the audio output used for playback.
    /// </summary>
    internal interface IAudioOutputManager : IDisposable
    {
        /// <summary>
        /// This event will be raised whenever the configuration of the Audio Output is changed.
        /// </summary>
        event AudioOutputChangedDelegate AudioOutputChanged;

        /// <summary>
        /// False means Change replaces the current output instead of adding another.
        /// </summary>
        bool SupportMultipleOutputs { get; }

        /// <summary>
        /// This property is intended for the playback of the audio.
        /// The manager is not responsible for the playback, but they must
        /// at least provide a AudioSink and a Mixer, so that the source component 
        /// can stream the music using AudioSink as output and Mixer as input.
        /// </summary>
        IAudioSink AudioSink { get; }

        /// <summary>
        /// The Mixer is sometimes required in order to achieved playback on a virtual
        /// device. (eg. Bluetooth).
        /// </summary>
        IMixer Mixer { get; }

        /// <summary>
        /// The Play() method is called when the source component is playing the music.        
        /// </summary>
        void Play();

        /// <summary>
        /// The Stop method is called when the source component is stopped.
        /// </summary>
        void Stop();

        /// <summary>
        /// Change the selection of the playback device.
        /// </summary>
        /// <param name="audioOutputToChange"></param>
        /// <param name="enabled"></param>
        /// <returns></returns>
        bool Change(IAudioOutput audioOutputToChange, bool enabled);
    }
}
