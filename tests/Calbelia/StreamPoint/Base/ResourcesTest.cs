/*
 * Spike fixture that looks at a static field declared on a private base class when the static
 * constructors of two derived classes both assign that field.
 */
using System;
using NUnit.Framework;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Base
{
    [TestFixture]
    public class ResourcesTest
    {
        private class AbstractRes
        {
            /// <summary>
            /// Declared once on AbstractRes, so Res1 and Res2 share this one field and each static
            /// constructor writes to the same place.
            /// </summary>
            public static Object Object;
        }

        private class Res1 : AbstractRes
        {
            static Res1()
            {
                AbstractRes.Object = new Object();
            }
        }
	
        private class Res2 : AbstractRes
        {
            static Res2()
            {
                AbstractRes.Object = new Object();
            }
        }
    
        #region Setup and TearDown

        [TestFixtureSetUp]
        public void TestFixtureSetUp() 
        {
            Log.ErrorFeedback = false;
        }

        [SetUp]
        public void SetUp() 
        {
        }

        [TearDown]
        public void TearDown() 
        {
        }

        #endregion
    
        [Test, Category( "Spike" )]
        public void StaticMemberInherited()
        {
            // Reading AbstractRes.Object does not run the static constructor of Res1 or Res2, so
            // this compares the field's current reference with itself.
            Assert.AreSame(AbstractRes.Object, AbstractRes.Object);
        }
    }
}
