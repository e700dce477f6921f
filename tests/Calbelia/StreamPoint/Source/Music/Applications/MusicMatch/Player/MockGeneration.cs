/*
 * A spike fixture whose two tests pass an interface type to MockGenerator.GenerateMockFor and
 * print the result to the console. They assert nothing, so they fail only if generation throws.
 */
#region Using Directives
using System;
using NUnit.Framework;
using Calbelia.Testing;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
#endregion
        
namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch.Player
{
  [TestFixture]
  public class MockGeneration
  {
    #region Methods

    #region Test Methods

    #region Spike

    /// <summary>
    /// The Spike category lets test runners include or exclude these tests as a group.
    /// </summary>
    [Category("Spike")]
    [Test]
    public void GenerateMock_ISupportRemote()
    {
      // Create
      MockGenerator mockGenerator_ = new MockGenerator();

      // Generate
      Console.WriteLine(mockGenerator_.GenerateMockFor(typeof(ISupportRemote)));
    }

    [Category("Spike")]
    [Test]
    public void GenerateMock_IDirector()
    {
      // Create
      MockGenerator mockGenerator_ = new MockGenerator();

      // Generate
      Console.WriteLine(mockGenerator_.GenerateMockFor(typeof(IDirector)));
    }

    #endregion
    #endregion
    #endregion
  }
}
