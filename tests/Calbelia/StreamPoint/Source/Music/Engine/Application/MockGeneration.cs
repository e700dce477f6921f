/*
 * Prints generated mock source for ten music-application interfaces, with one test per interface.
 * Each test builds a fresh MockGenerator, passes the interface's Type to GenerateMockFor and
 * writes the returned text to the console. Nothing is asserted, so a test fails only if generation
 * throws. Every test carries the Spike category, so a runner can include or exclude them as a
 * group.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using NUnit.Framework;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application
{
    /// <summary>
    /// The fixture has no fields, setup or teardown, so the tests share nothing and can run in any
    /// order.
    /// </summary>
    [TestFixture]
    public class MockGeneration
    {
        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicApplicationIdCollection()
        {
            // The generated text goes only to the console and is not written to a file or compared
            // with anything, so a test must be run and its output read by hand.
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicApplicationIdCollection)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicFile()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicFile)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicFileCollection()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicFileCollection)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicApplication()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicApplication)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicLibrary()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicLibrary)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicPlayer()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicPlayer)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicApplicationPart()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicApplicationPart)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicPlayerCoordinator()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicPlayerCoordinator)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicLibraryCoordinator()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicLibraryCoordinator)));
        }

        [Test]
        [Category("Spike")]
        public void GenerateMock_IMusicSequencer()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(IMusicSequencer)));
        }
    }
}
