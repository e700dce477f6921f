using System;
using Calbelia.Testing;

using Calbelia.StreamPoint.Source.Music.Engine.Configuration;

namespace Calbelia.StreamPoint.Source.Music.Engine.Configuration
{
#if DEBUG
    [NUnit.Framework.TestFixture]
    public class MockGeneration
    {
        [NUnit.Framework.Test]
        [NUnit.Framework.Category("Spike")]
        public void GenerateMock_ILibraryConfiguration()
        {
            global::Calbelia.Testing.MockGenerator generator = new global::Calbelia.Testing.MockGenerator();
            string code = generator.GenerateMockFor(typeof(ILibraryConfiguration));
            Console.WriteLine(code);
        }
    }
#endif
}
