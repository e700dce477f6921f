/*
 * Checks ResXResourceManager reading the Strings1 resx files from RootDir: default-culture lookup,
 * fr-CH lookup and the effect of IgnoreCase. Each test uses a new manager, so an IgnoreCase change
 * does not leak into other tests.
 */
#region Using Directives

using System.Globalization;
using System.Resources;
using Calbelia.Resources;

using NUnit.Framework;

#endregion

namespace Calbelia.Resources.Core
{
    /// <summary>
    /// Test cases for <see cref="ResXResourceManager"/>
    /// </summary>
    [TestFixture]
    public class ResXResourceManagerTest : BaseTest
    {
        #region Fields

        private ResXResourceManager m_resources;

        #endregion

        #region Setup/Teardown

        [SetUp]
        public void SetUp()
        {
            // Base name Strings1 selects the Strings1.resx family, including its culture folders
            // under RootDir.
            m_resources = new ResXResourceManager("Strings1", Content.RootDir);
        }

        [TearDown]
        public void TearDown()
        {
            m_resources.ReleaseAllResources();
        }

        #endregion

        #region GetString Tests

        [Test]
        public void GetString()
        {
            string actual = m_resources.GetString(Id.Hello);
            Assert.AreEqual(Strings1.Value.Hello, actual);
        }

        [Test]
        public void GetStringSpecifyCulture()
        {
            string actual = m_resources.GetString(Id.Hello, new CultureInfo("fr-CH"));
            // fr-CH is expected to return the French Hello text from the resx files.
            Assert.AreEqual(Strings1.Value.Fr.Hello, actual);
        }

        [Test]
        public void GetStringIgnoreCase()
        {
            // With IgnoreCase at its default, the upper-case key finds nothing, and GetString
            // returns null rather than throwing.
            string actual = m_resources.GetString(Id.Wrong.Hello);
            Assert.IsNull(actual);
            // The setting lasts only for this test, since SetUp creates a new manager for the next
            // one.
            m_resources.IgnoreCase = true;
            actual = m_resources.GetString(Id.Hello);
            Assert.AreEqual(Strings1.Value.Hello, actual);
        }

        #endregion
    }
}
