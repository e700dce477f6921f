/*
 * Top-level music source that exposes the repository, the Applications and AvailableApplications
 * collections, aggregation control with its four events, a reset of preferred players, the shuffle
 * artist-variety setting and a sound-tester factory. Its aggregation members match the library
 * coordinator's, except that AggregateAllAutomatic is absent. RestoreDefaultPreferredPlayers
 * matches the player coordinator's method of the same name.
 */
using System;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IMusic : ISource, IStreamPointConsumable, IDisposable
    {
        IMusicRepository Repository
        {
            get;
        }
        IMusicApplicationCollection Applications
        {
            get;
        }

        IMusicApplicationCollection AvailableApplications { get; }

        void AggregateAll();
        void Aggregate(MusicApplicationIds applicationId);
        void CancelAggregation();

        event AggregationEventHandler AggregationAdded;
        event AggregationEventHandler AggregationStarted;
        event AggregationEventHandler AggregationCanceled;
        event AggregationEventHandler AggregationFinished;

        void RestoreDefaultPreferredPlayers();

        bool ShuffleMaximizeArtistVariety
        {
            get;
            set;
        }

        /// <summary>
        /// Raised for the ShuffleMaximizeArtistVariety property, whose value corresponds to the
        /// flag on the music configuration and to the argument of the sequencer's Shuffle.
        /// </summary>
        event EventHandler ShuffleMaximizeArtistVarietyChanged;

        /// <summary>
        /// Every tester is IDisposable, so the caller that creates one should dispose it.
        /// </summary>
        ISoundTester CreateNewSoundTester();

        event EventHandler RepositoryChanged;
    }
}
