/*
 * Two NUnit tests in the Spike category ask MockGenerator for mock source code for ISource and for
 * ISourceCollection and print it to the console. They assert nothing, so they pass unless
 * generation throws.
 */
using System;
using NUnit.Framework;

#region Additional namespaces
using Calbelia.Testing;
#endregion

namespace Calbelia.StreamPoint.Source.Core
{
    /// <summary>
    /// Test fixture for generating Mock
    /// </summary>
    [TestFixture]
    public class MockGeneration
    {
        #region Tests
        /// <summary>
        /// Function GenerateMock: ISource
        /// </summary>
        [Test]
        [Category("Spike")]
        public void GenerateMock_ISource()
        {
            // Each test uses its own fresh generator.
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(ISource)));
        }

        /// <summary>
        /// Function GenerateMock: ISourceCollection
        /// </summary>
        [Test]
        [Category("Spike")]
        public void GenerateMock_ISourceCollection()
        {
            MockGenerator generator = new MockGenerator();
            Console.WriteLine(generator.GenerateMockFor(typeof(ISourceCollection)));
        }
        #endregion        
    }
}
