/*
 * Checks FilesResourceSet, the culture-free counterpart, over the same RootDir and FilesRelPaths.
 * GetString gives a key's full path, GetObject loads Bitmap and Icon objects, and keys match
 * regardless of letter case. Each test gets a new set, which is disposed in TearDown.
 */
#region Using Directives

using System.Resources;
using Calbelia.Resources;

using Calbelia;
using NUnit.Framework;

#endregion

namespace Calbelia.Resources.Core
{
    /// <summary>
    /// Test cases for <see cref="FilesResourceSet"/>
    /// </summary>
    [TestFixture]
    public class FilesResourceSetTest : BaseTest
    {
        #region Fields

        private FilesResourceSet m_resources;

        #endregion

        #region Setup/Teardown

        [SetUp]
        public void SetUp()
        {
            m_resources = new FilesResourceSet(Content.RootDir, Content.FilesRelPaths);
        }

        [TearDown]
        public void TearDown()
        {
            m_resources.Dispose();
        }

        #endregion

        #region GetString Tests

        [Test]
        public void GetString()
        {
            // Same key-to-path mapping as in the manager test: Help.chm resolves under RootDir and
            // Files.Help.chm under its Files folder.
            string actual = m_resources.GetString("Help.chm");
            Assert.AreEqual(Content.Path.Help, actual);
            actual = m_resources.GetString("Files.Help.chm");
            Assert.AreEqual(Content.Files.Path.Help, actual);
        }

        #endregion

        #region GetObject Tests

        [Test]
        public void GetObject()
        {
            object actual = m_resources.GetObject("Bitmap.bmp");
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));

            actual = m_resources.GetObject("Files.Icon.ico");
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        [Test]
        public void GetObjectIgnoreCase()
        {
            object actual = m_resources.GetObject("Bitmap.bmp");
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));
            // Win32ResourceSet takes an explicit flag for this, but here the upper-case key is
            // passed with no flag, so this set is expected to match case-insensitively by default.
            actual = m_resources.GetObject("BITMAP.BMP");
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));
            // Case-insensitive matching is expected to cover the dotted Files keys as well.
            actual = m_resources.GetObject("FILES.ICON.ICO");
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        #endregion
    }
}
