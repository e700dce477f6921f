#region Using Directives

using System;

using NUnit.Framework;

using Calbelia.Testing;
using Calbelia.StreamPoint.Source.Core;

using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

using Calbelia.StreamPoint.Source.Music.Engine.Configuration;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// A test to generate a mock for the IMusic interface.
	/// When the IMusic interface is changed, remove the mock file, run this test, and compile.
	/// </summary>
	[TestFixture]
	public class MockGeneration
	{
		#region Summary Tests

		/// <summary>
		/// Generates the IMusic mock.
		/// </summary>
		[Test, Category("Spike")]
		public void GenerateMock_IMusic() 
		{
             // The generated source is only printed; it has to be pasted into MockMusic.cs by
             // hand, which is why this test is tagged Spike.
             MockGenerator mockGenerator = new MockGenerator();
             Console.WriteLine( mockGenerator.GenerateMockFor( typeof( IMusic ) ) );

        }
		
		#endregion Summary tests
		
	}
}
