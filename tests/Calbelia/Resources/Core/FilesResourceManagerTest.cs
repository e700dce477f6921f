/*
 * Checks FilesResourceManager over the Content layout. GetString maps a key to the full path of
 * its file, preferring culture-specific folders, and GetObject returns the file loaded as a Bitmap
 * or Icon object. A new manager is built for every test from RootDir and FilesRelPaths and
 * released in TearDown, so no state carries over between tests.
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
    /// Test cases for <see cref="FilesResourceManager"/>
    /// </summary>
    [TestFixture]
    public class FilesResourceManagerTest : BaseTest
    {
        #region Fields

        private FilesResourceManager m_resources;

        #endregion

        #region Setup/Teardown

        [SetUp]
        public void SetUp()
        {
            m_resources = new FilesResourceManager(Content.RootDir, Content.FilesRelPaths);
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
            // A root key maps to RootDir followed by the file name, and the Files key maps to
            // RootDir followed by Files\Help.chm, with the dot standing in for the separator.
            string actual = m_resources.GetString("Help.chm");
            Assert.AreEqual(Content.Path.Help, actual);
            actual = m_resources.GetString("Files.Help.chm");
            Assert.AreEqual(Content.Files.Path.Help, actual);
        }

        [Test]
        public void GetStringSpecifyCulture()
        {
            // fr-CH has its own Files folder, so the test expects the specific copy.
            string actual = m_resources.GetString("Files.Help.chm", new CultureInfo("fr-CH"));
            Assert.AreEqual(Content.FrCh.Files.Path.Help, actual);
            // The layout has no fr-FR folder, so the expected result is the copy in fr, the parent
            // culture of fr-FR.
            actual = m_resources.GetString("Files.Help.chm", new CultureInfo("fr-FR"));
            Assert.AreEqual(Content.Fr.Files.Path.Help, actual);
        }

        #endregion

        #region GetObject Tests

        [Test]
        public void GetObject()
        {
            object actual = m_resources.GetObject("Bitmap.bmp");
            Assert.IsNotNull(actual);
            // Comparing the runtime type with == demands exactly Bitmap; a subclass would fail
            // this check, where an is check would pass.
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));

            actual = m_resources.GetObject("Files.Icon.ico");
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        [Test]
        public void GetObjectSpecifyCulture()
        {
            // Each culture here, specific or neutral, is expected to yield an object of the right
            // type; the test does not check which folder the object came from.
            object actual = m_resources.GetObject("Bitmap.bmp", new CultureInfo("fr-CH"));
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));
            actual = m_resources.GetObject("Icon.ico", new CultureInfo("fr-CH"));
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
            actual = m_resources.GetObject("Bitmap.bmp", new CultureInfo("fr"));
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));
            actual = m_resources.GetObject("Icon.ico", new CultureInfo("fr-FR"));
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        #endregion
    }
}
