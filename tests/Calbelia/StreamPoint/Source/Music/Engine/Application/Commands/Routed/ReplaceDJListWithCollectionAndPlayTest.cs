/*
 * Checks that replacing the empty DJ list with a collection sorted by artist, album and track
 * number starts playing track1; NUnit skips the fixture because of its Ignore attribute. The test
 * adds the expected player, prompt and remote-control calls and runs the command. It then marks
 * the mock player PLAYING and raises a streaming event before LogAndAssertTraces.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using NUnit.Framework;
using System;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed
{
	[Ignore("Not maintained any more")]
	[TestFixture]
	public class ReplaceDJListWithCollectionAndPlayTest : CommandsTest
	{
		#region Setup/Teardown

		[TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}

		[TestFixtureTearDown]
		public override void FixtureTearDown()
		{
			base.FixtureTearDown();
		}

		[SetUp]
		public override void SetUp()
		{
			base.SetUp();
			// The test relies on starting from an empty DJ list, and SetUp fails at once
			// otherwise.
			Assert.AreEqual(0, GetDJList().Tracks.Count);
			m_query = new Query(string.Empty, string.Empty);
		}

		[TearDown]
		public override void TearDown()
		{
			base.TearDown();
		}
		#endregion



		[Test]
		public void FourTracksInDJList_NoError()
		{
			ResetTraces();
			m_playerSpecification.Add("Play", m_track1);
			m_promptProviderSpecification.Add("CreateNowPlaying", "Title1;Artist1;Album1;1:40;1", m_promptBox);
			m_promptProviderSpecification.Add("CreateNowPlaying", ";Preparing to play;with DirectX;;", m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
			m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.PLAYING));
			m_mediaRemoteControlSpecification.Add("UpdateDuration", 100, 0);	// Duration from the Streaming event on Player
			m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
			CallReplaceDJListWithCollectionAndPlayCommand(new Query(string.Empty, "Artist ASC;Album ASC;TrackNumber ASC"));
			m_mockPlayer.Status = Status.PLAYING;
			// The event's duration of 100 is the value the second UpdateDuration(100, 0)
			// expectation carries.
			m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist", "genre", 100, 100));
			LogAndAssertTraces();
		}

		#region Non-Public Members
		[NonSerialized]
		private static Log Log = new Log();
		private Query m_query;
		#endregion
	}
}
