/*
 * Checks Win32ResourceSet over the same embedded resources. GetString throws
 * InvalidOperationException, while GetObject returns Bitmap and Icon objects and, with its second
 * argument set to true, matches keys in any letter case. Each test builds a new set and disposes
 * it afterwards.
 */
#region Using Directives

using System;
using System.Resources;
using Calbelia.Resources;

using NUnit.Framework;

#endregion

namespace Calbelia.Resources.Core
{
    /// <summary>
    /// Test cases for <see cref="Win32ResourceSet"/>
    /// </summary>
    [TestFixture]
    public class Win32ResourceSetTest : BaseTest
    {
        #region Fields

        private Win32ResourceSet m_resources;

        #endregion

        #region Setup/Teardown

        [SetUp]
        public void SetUp()
        {
            m_resources = new Win32ResourceSet(Embedded.RootNameSpace, Embedded.Assembly);
        }

        [TearDown]
        public void TearDown()
        {
            m_resources.Dispose();
        }

        #endregion

        #region GetString Tests

        [Test]
        [ExpectedException(typeof (InvalidOperationException))]
        public void GetString()
        {
            // Unlike the placeholder key in the manager test, Hello is a key from Id, yet the call
            // is still expected to throw.
            string actual = m_resources.GetString(Id.Hello);
        }

        #endregion

        #region GetObject Tests

        [Test]
        public void GetObject()
        {
            object actual = m_resources.GetObject(Id.Bitmap);
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));

            actual = m_resources.GetObject(Id.Icon);
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        [Test]
        public void GetObjectIgnoreCase()
        {
            object actual = m_resources.GetObject(Id.Bitmap);
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));
            // Passing true as the second argument requests a case-insensitive match, so BITMAP.BMP
            // is expected to find the Bitmap.bmp entry.
            actual = m_resources.GetObject(Id.Wrong.Bitmap, true);
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));
            // The upper-case icon key is expected to resolve the same way.
            actual = m_resources.GetObject(Id.Wrong.Icon, true);
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        #endregion
    }
}
