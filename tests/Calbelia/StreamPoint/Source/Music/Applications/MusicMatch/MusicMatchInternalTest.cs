/*
 * An NUnit fixture that checks MusicMatch's SecondsToWait calculation. It reaches that method
 * through a subclass that exposes it publicly. SetUp builds a fresh instance with all three delays
 * at zero before each test, so no waiting affects the results. A spike test in the same fixture
 * checks how TimeSpan reports the difference between two DateTime values.
 */
using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using NUnit.Framework;
using Calbelia.StreamPoint.Runtime;


namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
    /// <summary>
    /// Summary description for MusicMatchInternalTest.
    /// </summary>
    [TestFixture]
    public class MusicMatchInternalTest : TestCase
    {
        /// <summary>
        /// The subclass hides the base SecondsToWait with a public method that forwards to it, so
        /// the test can call the calculation directly.
        /// </summary>
        private class TestableMusicMatch : MusicMatch
        {
            public TestableMusicMatch(int waitingDelay, int exitDelay, int operationTimeout)
                : base(waitingDelay, exitDelay, operationTimeout)
            {
            }

        
            public int SecondsToWait(DateTime referenceDate, DateTime currentDate, int waitingSeconds)
            {
                return base.SecondsToWait(referenceDate, currentDate, waitingSeconds);
            }    
        }


        private TestableMusicMatch                   m_application;


        [TestFixtureSetUp]
        public override void FixtureSetUp()
        {
            base.FixtureSetUp();  
        }

        [TestFixtureTearDown]
        public override void FixtureTearDown()
        {
            base.FixtureTearDown();
        }

        [SetUp]
        public override void SetUp() 
        {
            base.SetUp();
            
            m_application                       = new TestableMusicMatch(0, 0, 0);
        }

        [TearDown]
        public override void TearDown() 
        {
            base.TearDown();
        }

        [Test]
        public void SecondsToWaitTest()
        {
            DateTime referenceDate              = DateTime.Now;
            DateTime currentDate                = referenceDate.AddSeconds(5);
            // The budget is 20 seconds and 5 have elapsed, so the expected remainder is 15.
            int expectedResult                  = 20 - 5;
            int actualResult                    = m_application.SecondsToWait(referenceDate, currentDate, 20);

            Assert.AreEqual(expectedResult, actualResult);        

            // Here 25 seconds have elapsed against a 20-second budget, so the test expects 0
            // rather than -5. The result does not go negative.
            currentDate                         = referenceDate.AddSeconds(25);
            Assert.AreEqual(0, m_application.SecondsToWait(referenceDate, currentDate, 20));        
        }


        [Test, Category("Spike")]
        public void DateTimeToSeconds()
        {
            DateTime dt1                        = DateTime.Now;
            DateTime dt2                        = dt1.AddSeconds(5);

            int expected                        = 5;
            TimeSpan df                         = dt2.Subtract(dt1);
            // Rebuilding the span from its own tick count yields an equal TimeSpan.
            df                                  = TimeSpan.FromTicks(df.Ticks);

            // Seconds is the seconds component of the span, from 0 to 59, not the total. For a
            // 5-second span both are the same.
            int actual                          = df.Seconds;

            Assert.AreEqual(expected, actual);

            dt1                                 = DateTime.Now;
            dt1                                 = dt1.AddSeconds(5);
            // This span runs from a time 5 seconds after the first Now to a second, later read of
            // Now. It is therefore 5 seconds minus the time between the two reads.
            df                                  = dt1.Subtract(DateTime.Now);
            df                                  = TimeSpan.FromTicks(df.Ticks);

            actual                              = df.Seconds;

            Assert.AreEqual(expected, actual);
        }
    }
}
