/*
 * NUnit fixture, currently ignored, built on CommandsTest for the command that appends a
 * collection to the DJ list. Each test starts from an empty DJ list. NoError appends the
 * collection for key 0 and expects the track m_track1 and a remote-control RebuildMenuContent
 * call. A performance test fills the repository with 1000 generated tracks and times repeated
 * appends with the shared test runner.
 */
using System;
using NUnit.Framework;
using EasyMock;

using Calbelia.Diagnostics.Log;
using Calbelia.Testing;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Engine.Commands;
using Calbelia.StreamPoint.Source.Music.Engine.Application.Commands;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed
{
	[TestFixture][Ignore("Not maintained any more")]
	public class AppendCollectionToDJListTest : CommandsTest
	{
		[NonSerialized] static Log Log = new Log();
		private Query m_query;

		[TestFixtureSetUp] public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}

		[TestFixtureTearDown] public override void FixtureTearDown()
		{
			base.FixtureTearDown();
		}
		
		[SetUp] public override void SetUp()
		{
			base.SetUp();

			// This guard makes every test count DJ list tracks from zero.
			Assert.AreEqual( 0, GetDJList().Tracks.Count );
			
			m_query = new Query( "", "" );
		}

		[TearDown] public override void TearDown()
		{
			base.TearDown();
		}

		[Test] public void NoError()
		{
			m_tracks.Add( m_track1 );
			// The expected menu rebuild, with index 0, "DJList" and the tracks, is recorded before
			// the call so that LogAndAssertTraces can compare it with what the mock saw.
			m_mediaRemoteControlSpecification.Add( "RebuildMenuContent", 0, "DJList", m_tracks );

			Query query = new Query( String.Format( "Key ='{0}'", 0 ), "" );
			CallAppendCollectionToDJListCommand( query );
			Assert.AreEqual( 1, GetDJList().Tracks.Count );
			Assert.AreEqual( m_track1.Name, GetDJList().Tracks[0].Name );

			LogAndAssertTraces();
		}

		[Test][Category("Performance")] public void Performances()
		{
			PopulateRepository( 1000 );

			m_testRunner.AddTestCase( new TestProcDelegate(DoCallAppendCollectionToDJListCommand), "AppendCollectionToDJList" );
			TestResults results = m_testRunner.RunTests();
			Functions.LogMessage( results.ToString(false) );
		}

        public void PopulateRepository(int itemCount)
        {
            for (int index = 0; index < itemCount; ++index)
            {
                // Every field comes from the loop index; index 3, for example, gives name3,
                // album3, artist3, genre3, url3 and source3, with 3 in the numeric fields.
                Core.IMusicTrack musicTrack = Core.MusicTrack.Create(
				String.Format("name{0}", index), String.Format("album{0}", index), String.Format("artist{0}", index), String.Format("genre{0}", index), 
				index, String.Format("url{0}", index), "MP3", index, index.ToString(), String.Format("source{0}", index), null);

                m_music.Repository.Add(musicTrack);
            }
			Functions.LogMessage( "Repository filled" );
        }

		public void DoCallAppendCollectionToDJListCommand( int i )
		{
			// Uses the empty query set in SetUp, not the key-0 query from NoError.
			CallAppendCollectionToDJListCommand( m_query );
			Functions.LogMessage( String.Format( "DJList track count : {0}", GetDJList().Tracks.Count ) );
		}
	}
}
