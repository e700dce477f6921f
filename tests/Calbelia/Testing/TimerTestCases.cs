using System.Threading;
using Calbelia.Timers;
using NUnit.Framework;

namespace Calbelia.Testing
{
	/// <summary>The rules an ITime keeps, run on the clock a fixture makes; times in the clock's units.</summary>
	public abstract class TimeTestCase : TestCase
	{
		protected abstract ITime MakeTime();

		protected abstract long ExpectedZeroTime { get; }

		protected abstract int Tolerance { get; }

		[Test]
		public void CurrentTimeFollowsTheClockAndSleep()
		{
			ITime time = MakeTime();
			long start = time.CurrentTime;
			Assert.LessOrEqual(System.Math.Abs(start - ExpectedZeroTime), Tolerance);
			time.Sleep(100);
			Assert.GreaterOrEqual(time.CurrentTime - start, 90);
			Assert.AreEqual(1.5, time.ConvertToSeconds(1500), 1e-9);
		}
	}

	/// <summary>An ITimer ticks every period from Start, with the clock's time, until Stop.</summary>
	public abstract class TimerTestCase : TestCase
	{
		protected long StartTime;

		protected abstract ITime MakeTime();

		protected abstract ITimer MakeTimer();

		protected abstract int Tolerance { get; }

		[Test]
		public void TicksPeriodicallyUntilStopped()
		{
			MakeTime();
			int ticks = 0;
			long lastTime = -1;
			using (ITimer timer = MakeTimer())
			{
				timer.Tick += delegate(object sender, TimeEventArgs args) { lastTime = args.Time; Interlocked.Increment(ref ticks); };
				timer.Start(50);
				Thread.Sleep(400);
				timer.Stop();
				Thread.Sleep(100); // a tick already under way when Stop came may still end
				int stoppedAt = ticks;
				Assert.GreaterOrEqual(stoppedAt, 2);
				Assert.That(lastTime - StartTime, Is.InRange(0, Tolerance));
				Thread.Sleep(200);
				Assert.AreEqual(stoppedAt, ticks);
			}
		}
	}

	/// <summary>An IAutoResetEvent frees one wait per Set.</summary>
	public abstract class AutoResetEventTestCase : TestCase
	{
		protected long StartTime;

		protected abstract ITime MakeTime();

		protected abstract IAutoResetEvent MakeAutoResetEvent();

		protected abstract int Tolerance { get; }

		[Test]
		public void SetFreesOneWaitThenResets()
		{
			ITime time = MakeTime();
			IAutoResetEvent e = MakeAutoResetEvent();
			Assert.IsFalse(e.WaitOne(0, false));
			new Thread(delegate() { Thread.Sleep(100); e.Set(); }).Start();
			Assert.IsTrue(e.WaitOne(5000, false));
			Assert.That(time.CurrentTime - StartTime, Is.InRange(90, Tolerance));
			Assert.IsFalse(e.WaitOne(0, false));
			e.Set();
			e.Reset();
			Assert.IsFalse(e.WaitOne(0, false));
		}
	}
}
