/*
 * Holds the playback track list and plays from it. Tracks can be cleared, appended and shuffled,
 * and a cursor moves with Home, Next, Previous and MoveTo. The sequencer exposes the current, next
 * and last tracks and positions, the current and last radio, and a Status. Its events split the
 * player coordinator's single streaming and error events into track and radio variants, and its
 * seek methods return a bool where the coordinator's return nothing.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusicSequencer : IDisposable
    {
        /// <summary>
        /// Follows the .NET SyncRoot convention: callers lock on this object to make several calls
        /// on the sequencer without interleaving.
        /// </summary>
        object SyncRoot
        {
            get;
        } 

        void Clear();
        void Append(IMusicTrackCollection tracks);
        /// <summary>
        /// The bool corresponds to the ShuffleMaximizeArtistVariety setting exposed by the music
        /// source and the music configuration.
        /// </summary>
        void Shuffle(bool maximizeArtistVariety);
        void Home();
        bool Next();
        bool Previous();
        void MoveTo(IMusicTrack track);
        void MoveTo(int position);

        IItemCollection Tracks
        {
            get;
        }
        int LastPosition
        {
            get;
        }
        IMusicTrack LastTrack
        {
            get;
        }
        int CurrentPosition
        {
            get;
        }
        IMusicTrack CurrentTrack
        {
            get;
        }
        IMusicTrack NextTrack
        {
            get;
        }
        IRadio LastlyPlayedRadio
        {
            get;
        }
        IRadio CurrentRadio
        {
            get;
        }
        Status Status
        {
            get;
        }

        void ResetStreamingState();
        void Play();
        void Play(IRadio radio);
        void Pause();
        void Stop();
        void BeginStop();
        bool SeekForward();
        bool SeekBackward();
        /// <summary>
        /// Settable player position, like the coordinator's CurrentPosition. CurrentPlayerName
        /// gives the name of the player in use.
        /// </summary>
        int CurrentPlayerPosition { get; set; }
        string CurrentPlayerName { get; }
        void RelaunchCurrentPlayer();

        /// <summary>
        /// These parallel the coordinator's PlayerFor overloads, but they return only an
        /// application name or whether the application will change.
        /// </summary>
        string ApplicationNameFor(IMusicTrack track);
        bool ApplicationWillChangeFor(IMusicTrack track);
        string ApplicationNameFor(IRadio radio);
        bool ApplicationWillChangeFor(IRadio radio);

        event StreamingEventHandler TrackStreaming;
        event TrackEventHandler TrackPlayingError;
        event EventHandler TrackFinished;

        event StreamingEventHandler RadioStreaming;
        event RadioEventHandler RadioPlayingError;

        event EventHandler AudioSinkChanged;
        event EventHandler Closed;
    }
}
