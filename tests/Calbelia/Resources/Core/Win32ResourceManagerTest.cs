/*
 * Checks Win32ResourceManager over resources embedded in the test assembly under
 * Embedded.RootNameSpace. String lookup must throw InvalidOperationException, while GetObject
 * returns Bitmap and Icon objects, also when a culture is given.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Resources;
using Calbelia.Resources;

using NUnit.Framework;

#endregion

namespace Calbelia.Resources.Core
{
    /// <summary>
    /// Test cases for <see cref="Win32ResourceManager"/>
    /// </summary>
    [TestFixture]
    public class Win32ResourceManagerTest : BaseTest
    {
        #region Fields

        private Win32ResourceManager m_resources;

        #endregion

        #region Setup/Teardown

        [SetUp]
        public void SetUp()
        {
            m_resources = new Win32ResourceManager(Embedded.RootNameSpace, Embedded.Assembly);
        }

        [TearDown]
        public void TearDown()
        {
            m_resources.ReleaseAllResources();
        }

        #endregion

        #region GetString Tests

        /// <summary>
        /// ExpectedException makes the test pass only if InvalidOperationException is thrown; the
        /// key is a placeholder, so string lookup is expected to fail whatever the key.
        /// </summary>
        [Test]
        [ExpectedException(typeof (InvalidOperationException))]
        public void GetString()
        {
            string actual = m_resources.GetString("any");
        }

        #endregion

        #region GetObject Tests

        [Test]
        public void GetObject()
        {
            // The short keys from Id are passed here, not the full names in
            // Embedded.AllKeysFullName.
            object actual = m_resources.GetObject(Id.Bitmap);
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Bitmap));
            actual = m_resources.GetObject(Id.Icon);
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        [Test]
        public void GetObjectSpecifyCulture()
        {
            // fr-CH is expected to still produce an icon object.
            object actual = m_resources.GetObject(Id.Icon, new CultureInfo("fr-CH"));
            Assert.IsNotNull(actual);
            Assert.IsTrue(actual.GetType() == typeof (System.Drawing.Icon));
        }

        #endregion
    }
}
