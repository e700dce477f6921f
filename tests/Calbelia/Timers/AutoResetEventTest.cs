/*
 * Runs the shared AutoResetEventTestCase checks against the real Time clock and a non-signaled
 * AutoResetEvent; the lifecycle overrides only forward to the base class.
 */
using System.Threading;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.Timers
{
  [TestFixture]
  public class AutoResetEventTest : AutoResetEventTestCase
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
      // StartTime is taken from the very clock being returned, before any test uses it.
      StartTime = time.CurrentTime;
      return time;
    }

    protected override IAutoResetEvent MakeAutoResetEvent()
    {
      return new AutoResetEvent(false);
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
