/*
 * Spike-category NUnit tests that each create a MockGenerator, pass it one interface type and
 * print whatever GenerateMockFor returns to the console. None of the four tests has an assertion,
 * so each passes unless generation throws.
 */
using Calbelia.Infra.IServices;
using Calbelia.Testing;
using NUnit.Framework;
using Calbelia.Core.Interfaces; 

namespace Calbelia.StreamPoint.Base
{
	[TestFixture]
	public class MockGeneration
	{
		/// <summary>
		/// The "Spike" category lets a test runner include or exclude these tests by that category
		/// name.
		/// </summary>
		[Test, Category("Spike")]
		public void GenerateMock_ICommandManager()
		{
			MockGenerator generator = new MockGenerator();
			System.Console.WriteLine(generator.GenerateMockFor(typeof(ICommandManager)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_IPromptBox()
		{
			MockGenerator generator = new MockGenerator();
			System.Console.WriteLine(generator.GenerateMockFor(typeof(IPromptBox)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_IPromptProvider()
		{
			MockGenerator generator = new MockGenerator();
			System.Console.WriteLine(generator.GenerateMockFor(typeof(IPromptProvider)));
		}

		[Test, Category("Spike")]
		public void GenerateMock_IMediaRemoteControl()
		{
			MockGenerator generator = new MockGenerator();
			System.Console.WriteLine(generator.GenerateMockFor(typeof(IMediaRemoteControl)));
		}
	}
}
