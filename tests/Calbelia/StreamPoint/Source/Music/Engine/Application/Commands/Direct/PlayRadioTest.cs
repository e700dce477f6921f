/*
 * Checks the play-radio command against mocked collaborators. SetUp issues the command for
 * m_radio1 before every test. Each test then records the calls it expects on the player, prompt
 * provider and media remote control specifications, may set a prompt answer and raise a player
 * event, and ends with LogAndAssertTraces. The error tests cover the Cancel and Retry answers to a
 * connection prompt.
 */
using System;
using System.Windows.Forms;

using EasyMockNET;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Main.InProcess;
using Calbelia.StreamPoint.Main.UI;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Test.Source.Music.Engine;
using Calbelia.StreamPoint.Test.Source.Music.Engine.Data;

using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Direct {
	[TestFixture]
	[Ignore("Not maintained any more")]
	public class PlayRadioTest : CommandsTest {
		[TestFixtureSetUp]
		public override void FixtureSetUp() {
			base.FixtureSetUp();
		}

		[TestFixtureTearDown]
		public override void FixtureTearDown() {
			base.FixtureTearDown();
		}

		[SetUp]
		public override void SetUp() {
			base.SetUp();
			// Runs before each test, so every test begins with the radio command already issued
			// for m_radio1.
			CallPlayRadioCommand(m_radio1);
		}

		[TearDown]
		public override void TearDown() {
			base.TearDown();
		}

		[Test]
		public void PlayingPausedPlayStopped() {
			m_playerSpecification.Add("Play", m_radio1);
			// The expected now-playing text splits on semicolons into five fields, and only the
			// first two are filled: the station name and "Connecting...".
			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "The Spirit of Jazz;Connecting...;;;" }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Paused));
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));
			LogAndAssertTraces();
		}

		[Test]
		public void PlayingStreamingErrorCancel() {
			m_playerSpecification.Add("Play", m_radio1);

			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "The Spirit of Jazz;Connecting...;;;" }, m_promptBox);
			m_promptProviderSpecification.Add("CreatePrompt", 
				new object[] { "Connection closed", Resources.CannotPlayRadio, PromptSubType.ConnectionTroubleshooting }, m_promptBox);

			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));
			// The answer is set before the media error is raised, so it is already in place when
			// the error prompt is created.
			PromptAnswer = PromptAnswer.Cancel;

			m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_radio1.Url));
			LogAndAssertTraces();
		}

		[Test]
		public void PlayingStreamingErrorRetry() {
			m_playerSpecification.Add("Play", m_radio1);
			// Compared with the Cancel test, the Retry answer adds a second Play of m_radio1 and,
			// below, a second now-playing prompt with the same text.
			m_playerSpecification.Add("Play", m_radio1);

			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "The Spirit of Jazz;Connecting...;;;" }, m_promptBox);
			m_promptProviderSpecification.Add("CreatePrompt", 
				new object[] { "Connection closed", Resources.CannotPlayRadio, PromptSubType.ConnectionTroubleshooting }, m_promptBox);
			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "The Spirit of Jazz;Connecting...;;;" }, m_promptBox);

			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));
			PromptAnswer = PromptAnswer.Retry;

			m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_radio1.Url));
			LogAndAssertTraces();
		}

		[Category("Spike")]
		[Test]
		public void EnumToString() {
			// Checks only that an enum value's ToString returns its member name.
			Assert.AreEqual("Ok", PromptAnswer.Ok.ToString());
		}

		#region Logging

		/// <summary>
		/// Logger shared by all instances of the fixture.
		/// </summary>
		[NonSerialized]
		private static Log Log = new Log();

		#endregion
	}
}
