/*
 * Checks how IResourceTable caches objects. On one thread, two GetObject calls for the Graphics
 * icon must return the same instance. When two threads each fetch the icon, they must get
 * different instances whose saved icon data is byte-identical. The worker helpers store their
 * results in fields, and the test reads those fields only after joining both threads.
 */
#region Using Directives

using System.Reflection;
using System.Threading;

using NUnit.Framework;

#endregion

namespace Calbelia.Resources.Core
{
    [TestFixture]
    public class LocalThreadStorage : BaseTest
    {
        #region Fields

        /// <summary>
        /// Written by the worker threads and read by the test thread; the Join calls make sure each
        /// write has finished before the read.
        /// </summary>
        private object m_ltsObject1;
        private object m_ltsObject2;

        #endregion

        #region Setup/Teardown

        [SetUp]
        public void SetUp()
        {
        }

        [TearDown]
        public void TearDown()
        {
        }

        #endregion

        #region Test Helpers

        // Test with different threads for each assembly.
        private void LTSGetObject1()
        {
            IResourceTable table = ResourceTable.Get(Embedded.Assembly);
            m_ltsObject1 = table.GetObject(Graphics.NameSpaceSuffix, Id.Icon);
            // An assertion failing here is raised on the worker thread rather than on the thread
            // running the test.
            Assert.IsNotNull(m_ltsObject1);
            Assert.IsTrue(m_ltsObject1.GetType() == typeof (System.Drawing.Icon));
        }

        // Test with different threads for each assembly.
        private void LTSGetObject2()
        {
            IResourceTable table = ResourceTable.Get(Assembly.GetExecutingAssembly());
            m_ltsObject2 = table.GetObject(Graphics.NameSpaceSuffix, Id.Icon);
            Assert.IsNotNull(m_ltsObject2);
            Assert.IsTrue(m_ltsObject2.GetType() == typeof (System.Drawing.Icon));
        }

        #endregion

        #region LocalThreadStorage Tests

        [Test]
        public void LocalThreadStorage_GetSameObjectDifferentThreads()
        {
            Thread thread1 = new Thread(new ThreadStart(LTSGetObject1));
            Thread thread2 = new Thread(new ThreadStart(LTSGetObject2));
            // Both threads start before either is joined, so the two lookups can overlap.
            thread1.Start();
            thread2.Start();
            thread1.Join();
            thread2.Join();
            // These objects generated from different resource tables.
            Assert.AreNotSame(m_ltsObject1, m_ltsObject2);
            // The distinct instances are expected to hold identical data: CompareIcons saves both
            // icons and compares the bytes.
            Assert.IsTrue(CompareIcons((System.Drawing.Icon) m_ltsObject1, (System.Drawing.Icon) m_ltsObject2));
            // Clearing the fields drops the icons, so the fixture instance does not keep them
            // alive after this test.
            m_ltsObject1 = null;
            m_ltsObject2 = null;
        }

        [Test]
        public void LocalThreadStorage_GetSameObject()
        {
            IResourceTable resources = ResourceTable.Get(Assembly.GetExecutingAssembly());
            object actual1 = resources.GetObject(Graphics.NameSpaceSuffix, Id.Icon);
            Assert.IsNotNull(actual1);
            Assert.IsTrue(actual1.GetType() == typeof (System.Drawing.Icon));
            // A second lookup on the same thread with the same arguments.
            object actual2 = resources.GetObject(Graphics.NameSpaceSuffix, Id.Icon);
            Assert.IsNotNull(actual2);
            Assert.IsTrue(actual2.GetType() == typeof (System.Drawing.Icon));
            // The resource table should cache the object so it doesn't need to be loaded twice.
            Assert.AreSame(actual1, actual2);
        }

        #endregion
    }
}
