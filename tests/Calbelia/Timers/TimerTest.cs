/*
 * Runs the shared TimerTestCase checks with a real Timer, using a real Time clock whose reading at
 * creation becomes StartTime.
 */
using System.Threading;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.Timers
{
  [TestFixture]
  public class TimerTest : TimerTestCase
  {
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
    }

    [TearDown]
    public override void TearDown()
    {
      base.TearDown();
    }

    protected override ITime MakeTime()
    {
      ITime time = new Time();
      // Recorded before the clock is handed back, so StartTime comes before anything the timer
      // tests do.
      StartTime = time.CurrentTime;
      return time;
    }

    protected override ITimer MakeTimer()
    {
      return new Timer();
    }

    protected override int Tolerance
    {
      get
      {
        return 4000000;
      }
    }

  }
}
