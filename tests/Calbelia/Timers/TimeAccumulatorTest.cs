/*
 * Checks TimeAccumulator over a VirtualTime clock. Start and Stop bracket intervals per key, the
 * indexer returns the summed milliseconds, an unknown key gives -1, and a Stop with no matching
 * Start throws ApplicationException. SetUp builds a fresh clock and accumulator for each test, so
 * totals never carry over.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.Timers
{
  [TestFixture]
  public class TimeAccumulatorTest
  {
    [TestFixtureSetUp]
    public void FixtureSetUp()
    {
      Log.ErrorFeedback = false;
    }

    [SetUp]
    public void SetUp()
    {
      m_time = new VirtualTime();
      m_timeAccumulator = new TimeAccumulator(m_time);
      m_timeAccumulator.Clear();
    }

    [Test]
    [ExpectedException(typeof(ApplicationException))]
    public void BadUsage_NoStart()
    {
      m_timeAccumulator.Stop("1");
    }

    [ExpectedException(typeof(ApplicationException))]
    [Test]
    public void BadUsage_TwoStops()
    {
      m_timeAccumulator.Start("1");
      m_timeAccumulator.Stop("1");
      m_timeAccumulator.Stop("1");
    }

    [Test]
    public void NoAccumulation()
    {
      Assert.AreEqual(- 1, m_timeAccumulator["1"]);
    }

    [Test]
    public void Usage()
    {
      m_timeAccumulator.Start("1");
      m_time.Sleep(1000);
      m_timeAccumulator.Stop("1");
      m_time.Sleep(1000);
      m_timeAccumulator.Start("2");
      m_time.Sleep(1500);
      m_timeAccumulator.Stop("2");
      m_timeAccumulator.Start("1");
      m_time.Sleep(100);
      m_timeAccumulator.Stop("1");

      // Key 1 sums 1000 and 100, and the 1000 ms slept between its Stop and the next Start is not
      // counted; the exact totals rely on each virtual Sleep advancing the clock by exactly its
      // argument.
      Assert.AreEqual(1100, m_timeAccumulator["1"]);
      Assert.AreEqual(1500, m_timeAccumulator["2"]);
    }

    private ITime m_time = null;
    private TimeAccumulator m_timeAccumulator = null;
  }
}
