/*
 * Each test in the Spike category creates a new MockGenerator, passes it one DirectorLib type and
 * prints what GenerateMockFor returns. The tests share no state and make no assertions, so each
 * passes unless the generator throws.
 */
using System;

using NUnit.Framework;
using Calbelia.Testing;
using DirectorLib;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch.Library
{
	/// <summary>
	/// This class allows to generate mocking classes. It should only be run manually when needed.
	/// The generated code is written to the console.
	/// </summary>
	[TestFixture]
	public class MockGeneration
	{
		/// <summary>
		/// The Category attribute lets an NUnit runner include or exclude these tests as a group by
		/// the name "Spike".
		/// </summary>
		[Test, Category("Spike")]
		public void GenerateMock_ITrack()
		{
			MockGenerator mg = new MockGenerator(); 
			Console.WriteLine(mg.GenerateMockFor(typeof(ITrack)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_CTracks()
		{
			MockGenerator mg = new MockGenerator(); 
			Console.WriteLine(mg.GenerateMockFor(typeof(CTracks)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_IPlaylist()
		{
			MockGenerator mg = new MockGenerator(); 
			Console.WriteLine(mg.GenerateMockFor(typeof(IPlaylist)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_CPlaylists()
		{
			MockGenerator mg = new MockGenerator(); 
			Console.WriteLine(mg.GenerateMockFor(typeof(CPlaylists)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_ISupportLibrary()
		{
			MockGenerator mg = new MockGenerator(); 
			Console.WriteLine(mg.GenerateMockFor(typeof(ISupportLibrary)));
		}

		/// <summary>
		/// The double underscore comes from prefixing GenerateMock_ to the type name
		/// _ISupportLibraryEvents.
		/// </summary>
		[Test, Category("Spike")]
		public void GenerateMock__ISupportLibraryEvents()
		{
			MockGenerator mg = new MockGenerator(); 
			Console.WriteLine(mg.GenerateMockFor(typeof(_ISupportLibraryEvents)));
		}
	}
}
