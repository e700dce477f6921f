/*
 * Exploratory tests that print generated mock source for iTunesLib COM types to the console. Each
 * test builds a fresh MockGenerator, asks it for the code of one type, and writes the result out.
 * None of them asserts anything, so they pass unless generation throws. They are all tagged with
 * the "Spike" category, which NUnit can use to include them in a run or leave them out.
 */
using System.Diagnostics.CodeAnalysis;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.iTunes
{
	[TestFixture]
	public class MockGeneration
	{
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITFileOrCDTrack()
		{
			// A new generator per test keeps the tests independent of each other's order.
			MockGenerator mockGenerator = new MockGenerator();
			// The generated text is only written to the console, to be read in the test runner's
			// output.
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITFileOrCDTrack)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITLibraryPlaylist()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITLibraryPlaylist)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITPlaylist()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITPlaylist)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITPlaylistCollection()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITPlaylistCollection)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITSource()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITSource)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITSourceCollection()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITSourceCollection)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITTrack()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITTrack)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITTrackCollection()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITTrackCollection)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_IITURLTrack()
		{
			MockGenerator mockGenerator = new MockGenerator();
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.IITURLTrack)));
		}
		[Test]
		[Category("Spike")]
		public void GenerateMock_iTunesApp()
		{
			MockGenerator mockGenerator = new MockGenerator();
			// Unlike the IIT-prefixed types above, this passes iTunesApp, the application type
			// itself.
			System.Console.WriteLine(mockGenerator.GenerateMockFor(typeof(iTunesLib.iTunesApp)));
		}
	}
}
