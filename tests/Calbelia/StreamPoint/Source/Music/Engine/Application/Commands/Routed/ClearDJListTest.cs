/*
 * NUnit fixture, currently ignored, for the command that clears the DJ list. SetUp appends the
 * collection for key 0, checks that the list holds one track and then clears it. NoError records
 * the expected RebuildMenuContent call and checks that the list is empty.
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
	public class ClearDJListTest : CommandsTest
	{
		[NonSerialized] static Log Log = new Log();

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

			Query query = new Query( String.Format( "Key ='{0}'", 0 ), "" );
			CallAppendCollectionToDJListCommand( query );
			// Checks that the list holds a track, so the clear runs on a non-empty list.
			Assert.AreEqual( 1, GetDJList().Tracks.Count );

			CallClearDJListCommand();
		}

		[TearDown] public override void TearDown()
		{
			base.TearDown();
		}

		[Test] public void NoError()
		{
			// Unlike the append test, this expectation has no index argument, only "DJList" and
			// the tracks.
			m_mediaRemoteControlSpecification.Add( "RebuildMenuContent", "DJList", m_tracks );

			Assert.AreEqual( 0, GetDJList().Tracks.Count );
			LogAndAssertTraces();
		}
	}
}
