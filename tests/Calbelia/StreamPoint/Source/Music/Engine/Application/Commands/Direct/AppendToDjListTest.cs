/*
 * Tests the AppendToDJList command. SetUp confirms the DJList starts empty, then appends m_track1
 * through its handle and waits for completion; NoError then checks the resulting list and the mock
 * traces.
 */
using System;

using Calbelia.IO;
using Calbelia.StreamPoint.Audio;
using NUnit.Framework;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine.Commands;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.IO;

using Calbelia.Testing;

using EasyMockNET;


namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Direct
{
  [TestFixture]
  [Ignore("Not maintained any more")] 
  public class AppendToDJListTest: CommandsTest
  {
    [ NonSerialized ]
    private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
    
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
    
    /// <summary>
    /// GetDJList returns null when the playlist is missing, so the emptiness check also requires
    /// the DJList to exist already.
    /// </summary>
    [SetUp]
    public override void SetUp()
    {
      base.SetUp();
      
      // make sure DJList is empty
      Assert.AreEqual(0, GetDJList().Tracks.Count);

      // setup test
      CallAppendToDJListCommand(m_track1);
    }
    
    [TearDown]
    public override void TearDown()
    {
      base.TearDown();
    }
    
    /// <summary>
    /// Expects exactly one entry matching m_track1 by name; the recorded traces are compared
    /// against the specifications that ResetTraces left empty, since no expectations are added.
    /// </summary>
    [Test]
    public void NoError()
    {
      // command is succesfull
      Assert.AreEqual(1, GetDJList().Tracks.Count);
      Assert.AreEqual(m_track1.Name, GetDJList().Tracks[0].Name);
      LogAndAssertTraces();
    }
  }
}
