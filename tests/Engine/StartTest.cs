using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Engine.Tests
{
	/// <summary>
	/// Streampoint.exe as a person starts it: the first start publishes the engine, a second start
	/// hands its command line to it (-x closes the running engine).
	/// </summary>
	[TestFixture]
	public class StartTest
	{
		private static Process Start(params string[] args)
		{
			// The runtime that runs the tests (mono) runs the program too.
			ProcessStartInfo info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
				"\"" + Path.Combine(TestContext.CurrentContext.TestDirectory, "Streampoint.exe") + "\" " + string.Join(" ", args));
			info.UseShellExecute = false;
			return Process.Start(info);
		}

		private static bool Listening(int port)
		{
			try
			{
				using (new System.Net.Sockets.TcpClient("localhost", port))
					return true;
			}
			catch (System.Net.Sockets.SocketException)
			{
				return false;
			}
		}

		[Test]
		public void SecondStartHandsItsArgumentsToTheRunningEngine()
		{
			// A configured engine that asks nothing at start: no setup wizard, no update opt-in.
			string settings = Calbelia.StreamPoint.Core.Configuration.StreamPointConfigurationFilePath.Replace('\\', Path.DirectorySeparatorChar);
			Calbelia.IO.PathServices.EnsureFolderExists(settings);
			using (Stream input = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Engine.StreamPoint.xml"))
			{
				string xml = new StreamReader(input).ReadToEnd();
				File.WriteAllText(settings, xml.Replace("<StreamPointConfigured>false", "<StreamPointConfigured>true").Replace("<OptIn>True", "<OptIn>False"));
			}
			Process first = Start("-s");
			try
			{
				DateTime end = DateTime.Now.AddSeconds(60);
				while (!Listening(StreamPointEngine.ServiceType.Port) && !first.HasExited && DateTime.Now < end)
					Thread.Sleep(500);
				Assert.IsFalse(first.HasExited, "the first start runs");
				Assert.IsTrue(Listening(StreamPointEngine.ServiceType.Port), "the first start publishes the engine");

				Process second = Start("-x");
				Assert.IsTrue(second.WaitForExit(60000), "the second start ends once it has handed on its arguments");
				Assert.IsTrue(first.WaitForExit(60000), "-x reaches the running engine, which exits");
			}
			finally
			{
				if (!first.HasExited)
					first.Kill();
				File.Delete(settings);
			}
		}
	}
}
