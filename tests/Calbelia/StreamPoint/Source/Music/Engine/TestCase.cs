/*
 * Base class for the music engine test fixtures: it adds the music repository file path under the
 * test folder, and each of its setup and teardown overrides forwards to Calbelia.Testing.TestCase.
 */
using System;

using Calbelia.IO;
using Calbelia.Diagnostics.Log;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
  public abstract class TestCase : Calbelia.Testing.TestCase
  {
    [ NonSerialized ]
    private static Log Log = new Log();

    protected const string RepositoryFileName = "MusicRepository.xml";
    protected static readonly string RepositoryFilePath = TestFolderPath + RepositoryFileName;
    
    public override void FixtureSetUp()
    {
      base.FixtureSetUp();
    }

    public override void FixtureTearDown()
    {
      base.FixtureTearDown();
    }
    
    public override void SetUp()
    {        
      base.SetUp();
    }
    
    public override void TearDown()
    {
      base.TearDown();
    }
  }
}
