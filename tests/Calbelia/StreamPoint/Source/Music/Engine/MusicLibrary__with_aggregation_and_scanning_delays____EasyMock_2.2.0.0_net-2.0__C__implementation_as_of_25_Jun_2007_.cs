/*
 * Extends the real library base so a test can fix the library's contents and simulate a slow scan.
 * Tracks, playlists, radios and the aggregation-needed flag are plain values set through the Set
 * methods. Reading Tracks first loops with sleeps and cancellation checks before returning the
 * stored collection. Unlike the other mocks it records no execution steps; its only output is a
 * console trace line per loop pass.
 */
using System;
using Calbelia.Testing;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class MockMusicLibrary : Calbelia.StreamPoint.Source.Music.Engine.MusicLibraryBase, Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicLibrary
    {
        /// <summary>
        /// Tracks runs MaxTracksCount passes of SleepingDelay milliseconds before returning; with
        /// the default 0 it returns at once, and a negative count also skips the loop.
        /// </summary>
        public int    MaxTracksCount = 0;
        public int    SleepingDelay  = 10;

        private IMusicApplication   m_parent;
        private int                 m_aggreagationOrder;
        private IMusicTrackCollection m_tracks;
        private IMusicPlaylistCollection m_playlists;
        private IRadioCollection    m_radios;
        private bool                m_aggregationNeeded;

        /// <summary>
        /// The serializer argument is not used, and the base always receives the same fixed
        /// application id whichever library is being simulated.
        /// </summary>
        public MockMusicLibrary( IMusicApplication   parent, 
                                  ILibraryConfiguration         configuration, 
                                  Calbelia.StreamPoint.Source.Music.Core.IFileSystemSerializer  fileSystemSerializer,
                                  IMusic                music )
                : base( parent, configuration, Calbelia.StreamPoint.Source.Music.Applications.Core.MusicApplicationIds.Ksmedia1, music )
        {
        }
        /// <summary>
        /// Hides the base Parent with a separate field that starts null until set and is not filled
        /// from the constructor's parent argument.
        /// </summary>
        public new IMusicApplication    Parent 
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public int AggregationOrder
        {
            get { return m_aggreagationOrder; }
            set { m_aggreagationOrder = value; }
        }
        
        /// <summary>
        /// The overridden collection properties are get-only, so tests fill them through SetTracks,
        /// SetPlaylists and SetRadios.
        /// </summary>
        public override IMusicTrackCollection Tracks
        {
            get 
            {
                // Example: MaxTracksCount 3 and SleepingDelay 10 give about 30 ms of sleep and
                // traces ending 0/2, 1/2 and 2/2; if CheckCancellation throws, the getter stops
                // early and returns nothing.
                for( int i = 0; i < MaxTracksCount; ++i ) 
                {
                    System.Threading.Thread.Sleep( SleepingDelay );
                    try
                    {
                        CheckCancellation();
                    }
                    finally 
                    {
                        // In the finally block so the pass is traced even when CheckCancellation
                        // throws.
                        DebugTrace( String.Format( "Tracks counter {0} {1}/{2}", Id.ToString(), i, MaxTracksCount - 1 ) );
                    }
                    
                }
                return m_tracks;
            }
        }

        public void SetTracks( IMusicTrackCollection tracks )
        {
            m_tracks = tracks;
        }

        public override IMusicPlaylistCollection Playlists
        {
            get { return m_playlists; }
        }

        public void SetPlaylists( IMusicPlaylistCollection playlists )
        {
            m_playlists = playlists;
        }

        public override IRadioCollection Radios
        {
            get { return m_radios; }
        }

        public void SetRadios( IRadioCollection radios )
        {
            m_radios = radios;
        }

        protected override bool AggregationNeeded
        {
            // False until SetAggregationNeeded(true) is called.
            get { return m_aggregationNeeded; }
        }

        public void SetAggregationNeeded( bool aggregationNeeded )
        {
            m_aggregationNeeded = aggregationNeeded;
        }

        private void DebugTrace( String msg )
        {
            // The thread id prefix separates lines written from different threads, and flushing
            // makes each line appear immediately.
            Console.WriteLine( String.Format( "[{0}]{1}", AppDomain.GetCurrentThreadId(), msg ) );
            Console.Out.Flush();
        }
    }
}
