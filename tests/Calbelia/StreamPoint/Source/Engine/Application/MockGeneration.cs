/*
 * Three NUnit tests in the Spike category each build a MockGenerator and write whatever
 * GenerateMockFor returns for one interface type to the console. They assert nothing, so their
 * output must be read by hand.
 */
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Engine.Application
{
	[TestFixture]
	public class MockGeneration
	{
		[Test, Category("Spike")]
		public void GenerateMock_Source_IEngine()
		{
			MockGenerator generator = new MockGenerator();
			System.Console.WriteLine(generator.GenerateMockFor(typeof(IEngine)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_ISoundController()
		{
			MockGenerator generator = new MockGenerator();
			System.Console.WriteLine(generator.GenerateMockFor(typeof(ISoundController)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_IAudioSink()
		{
			MockGenerator generator = new MockGenerator();
			System.Console.WriteLine(generator.GenerateMockFor(typeof(IAudioSink)));
		}

	}
}
