/*
 * Checks the seek-backward command after track1 has been played through the replace-and-play
 * command; NUnit skips the fixture because of its Ignore attribute. The mock player's status
 * decides the case. With STOPPED no expectations are added. With PLAYING at position 20, a
 * SeekBackward call and a position update are expected.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed
{
    [TestFixture]
	[Ignore("Not maintained any more")]
	public class SeekBackwardTest : CommandsTest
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
        }

        [TearDown]
        public override void TearDown()
        {
            base.TearDown();
        }
        #endregion




		[Test]
		public void NotPlaying()
		{
            CallReplaceDJListAndPlayCommand(m_track1);
            // The status is forced to STOPPED after playback starts, so the command sees a player
            // that is not playing.
            m_mockPlayer.Status = Status.STOPPED;
            ResetTraces();
            CallSeekBackwardCommand();
			LogAndAssertTraces();
		}

		[Test]
		public void Playing()
		{
            m_playerSpecification.Add("SeekBackward");
			// The 20 in UpdatePosition(0, 20) matches the CurrentPosition given to the mock below.
			m_mediaRemoteControlSpecification.Add("UpdatePosition", 0, 20);
			CallReplaceDJListAndPlayCommand(m_track1);
            m_mockPlayer.Status = Status.PLAYING;
            m_mockPlayer.CurrentPosition = 20;
            ResetTraces();
            CallSeekBackwardCommand();
			LogAndAssertTraces();
		}

		#region Non-Public Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
	}
}
