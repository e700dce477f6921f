/*
 * Checks this library's Process type against a real sleep process: one found through
 * GetProcessesByPath reports HasExited once killed, even if first asked only then, and is no
 * longer listed; ProcessThread takes BasePriority from the entry's tpBasePri.
 */
using NUnit.Framework;

namespace Calbelia.Diagnostics.Tests
{
	/// <summary>
	/// The process list and exit wait that 019's -i option uses to wait for the installer.
	/// </summary>
	[TestFixture]
	public class ProcessTest
	{
		[Test]
		public void ProcessIsFoundByItsPathUntilItExits()
		{
			System.Diagnostics.Process sleep = System.Diagnostics.Process.Start("sleep", "30");
			using (Process found = Find(sleep.Id))
			{
				Assert.IsNotNull(found, "running process listed");
				Assert.IsFalse(found.HasExited);

				sleep.Kill();
				sleep.WaitForExit();
				Assert.IsTrue(found.HasExited);
				Assert.IsNull(Find(sleep.Id), "exited process listed");
			}
		}

		[Test]
		public void ProcessGoneBeforeItIsFirstAskedHasExited()
		{
			System.Diagnostics.Process sleep = System.Diagnostics.Process.Start("sleep", "30");
			using (Process found = Find(sleep.Id))
			{
				sleep.Kill();
				sleep.WaitForExit();
				Assert.IsTrue(found.HasExited);
			}
		}

		[Test]
		public void ThreadBasePriorityIsTheKernelsNumber()
		{
			Toolhelp32Snapshot.THREADENTRY32 entry = new Toolhelp32Snapshot.THREADENTRY32();
			entry.tpBasePri = 8;

			Assert.AreEqual(8, new ProcessThread(entry).BasePriority);
		}

		/// <summary>
		/// Scans the processes whose path is /usr/bin/sleep for the id; null when none matches, as
		/// the first test expects after the kill.
		/// </summary>
		private static Process Find(int id)
		{
			foreach (Process process in Process.GetProcessesByPath("/usr/bin/sleep"))
			{
				if (process.Id == id)
					return process;
			}
			return null;
		}
	}
}
