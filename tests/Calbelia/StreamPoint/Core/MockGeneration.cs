/*
 * Spike test that asks MockGenerator to produce a mock for IStreamPoint and writes the result to
 * the console.
 */
using System;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Core
{
	[TestFixture]
	public class MockGeneration
	{
		[Test]
		[Category("Spike")]
		public void GenerateMock_IStreamPoint()
		{
			MockGenerator mockGenerator = new MockGenerator();
			
			Console.WriteLine(
				mockGenerator.GenerateMockFor(typeof(IStreamPoint))
			);
		}
	}
}
