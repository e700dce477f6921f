/*
 * Resolves and drives music players. It picks the player for a track or a radio, offers play,
 * pause, stop, begin-stop and seek, exposes the current and last players and a settable playback
 * position, and raises streaming, finished, media-error, audio-sink and close events.
 * ShutdownPlayers and Dispose are separate members, so ending the players and releasing the
 * coordinator are distinct steps.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicPlayerCoordinator: IDisposable
    {
        void RestoreDefaultPreferredPlayers();
        IMusicPlayer CurrentPlayer
        {
            get;
        }
        IMusicPlayer LastPlayer
        {
            get;
        }
        IMusicPlayer PlayerFor(IMusicTrack track);
        IMusicPlayer PlayerFor(IRadio radio);

        void Play(IMusicTrack track);
        void Play(IRadio radio);
        void Pause();
        void Stop();
        void BeginStop();
        void SeekForward();
        void SeekBackward();

        int CurrentPosition
        {
            get;
            set;
        }
        void ShutdownPlayers();

        event StreamingEventHandler Streaming;
        event EventHandler Finished;
        event ErrorEventHandler MediaError;
        event EventHandler AudioSinkChanged;

        event EventHandler Closed;
    }
}
