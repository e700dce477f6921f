/*
 * Runs the shared TimeTestCase checks against the real Time clock; the lifecycle overrides only
 * forward to the base class.
 */
using System;
using System.Windows.Forms;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.Timers
{
  [TestFixture]
  public class TimeTest : TimeTestCase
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
      return new Time();
    }

    protected override long ExpectedZeroTime
    {
      get
      {
        // Environment.TickCount, the system's millisecond count since startup, is supplied as the
        // expected zero reading, so Time is compared with the system tick clock.
        return Environment.TickCount;
      }
    }

    protected override int Tolerance
    {
      get
      {
        return 15000;
      }
    }

  }
}
