/*
 * Contract for a disposable music command that also reacts to playback notifications: track and
 * radio streaming and errors, track end, audio-sink change, device idle, user answers to
 * non-blocking prompts, and player close. The device-idle and prompt handlers have the same
 * signatures as those on the streaming notifier, which receives a command through its set-only
 * ExecutingCommand property.
 */
using System;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
    public interface IMusicCommand : ICommand, IDisposable
    {
        void OnTrackStreaming(object sender, StreamingEventArgs e);
        /// <summary>
        /// Takes (object, EventArgs), so it converts directly to an EventHandler delegate, as do
        /// OnAudioSinkChanged, OnDeviceIdle and OnPlayerClosed.
        /// </summary>
        void OnTrackFinished(object sender, EventArgs e);
        void OnTrackPlayingError(object sender, TrackEventArgs e);
        void OnRadioStreaming(object sender, StreamingEventArgs e);
        void OnRadioPlayingError(object sender, RadioEventArgs e);
        void OnAudioSinkChanged(object sender, EventArgs e);
        void OnDeviceIdle(object sender, EventArgs e);
        void OnNonBlockingPromptAnsweredByTheUser(object sender, PromptBoxAnsweredEventArgs e);
        void OnPlayerClosed(object sender, EventArgs e);
    }
}
