/*
 * Checks the stop command in three states: before anything has been played, after track1 has been
 * played while the mock reports STOPPED, and while it reports PLAYING. NUnit skips the fixture
 * because of its Ignore attribute. Only the playing case adds expectations: a Stop on the player
 * and an UpdatePlayStatus with the STOPPED value.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed
{
    [Ignore("Not maintained any more")]
    [TestFixture]
	public class StopTest : CommandsTest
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
		public void NoPlayer()
		{
            // No track has been played in this test, so the command runs before any playback
            // command.
            CallStopCommand();
			LogAndAssertTraces();
		}

		[Test]
		public void NotPlaying()
		{
            CallReplaceDJListAndPlayCommand(m_track1);
            m_mockPlayer.Status = Status.STOPPED;
            ResetTraces();
            CallStopCommand();
			LogAndAssertTraces();
		}

		[Test]
		public void Playing()
		{
            CallReplaceDJListAndPlayCommand(m_track1);
            m_mockPlayer.Status = Status.PLAYING;
            ResetTraces();
            m_playerSpecification.Add("Stop");
			m_promptProviderSpecification.Add("UpdatePlayStatus", 0, Convert.ToInt32(Status.STOPPED));
			CallStopCommand();
            // The mock switches to STOPPED only after the command, so the command itself sees
            // PLAYING.
            m_mockPlayer.Status = Status.STOPPED;
			LogAndAssertTraces();
		}

		#region Non-Public Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
	}
}
