/*
 * Checks which window events a LocalCbtHook raises, and in what order, while the tests create,
 * activate and close windows. SetUp gives each test a new hook with handlers for window creation
 * and destruction. Each handler logs the window and appends a short token to the shared m_trace
 * string, so a test can assert the whole event sequence as one string. TearDown disposes the hook.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;

namespace Calbelia.Win32
{
	/// <summary>
	/// Test framework for LocalCbtHook
	/// </summary>
	[TestFixture]
	public class LocalCbtHookTest
	{
		[SetUp]
		public void SetUp()
		{
			m_trace = string.Empty;
			m_hook = new LocalCbtHook();
			m_hook.WindowCreated += new LocalCbtHook.WindowCreatedEventHandler(OnWindowCreated);
			m_hook.WindowDestroyed += new LocalCbtHook.WindowEventHandler(OnWindowDestroyed);
		}

		[TearDown]
		public void TearDown()
		{
			m_hook.Dispose();
		}

		[Test]
		public void CreateWindow()
		{
			m_hook.WindowActivated += new LocalCbtHook.WindowEventHandler(OnWindowActivated);

			Form form = new Form();
			form.Text = "Local CBT Hook Test - Form";
			form.Visible = true;
			Assert.AreEqual("wc;wa;", m_trace);

			form.Close();
			Assert.AreEqual("wc;wa;wd;", m_trace);
		}

		[Test]
		public void MessageBoxTest()
		{
			m_hook.WindowActivated += new LocalCbtHook.WindowEventHandler(OnMessageBoxActivated);
			// With the dialog filter included, only the message box window itself is reported: one
			// creation, one activation and one destruction.
			m_hook.IncludeFilters.Add(LocalCbtHook.DialogFilter);

			MessageBox.Show("CBT Hook Test", "Local CBT Hook Test - Message Box");
			Assert.AreEqual("wc;mba;wd;", m_trace);

			m_hook.IncludeFilters.Remove(LocalCbtHook.DialogFilter);
		}

		[Test]
		public void MessageBoxNoFilterTest()
		{
			m_hook.WindowActivated += new LocalCbtHook.WindowEventHandler(OnMessageBoxActivated);

			MessageBox.Show("CBT Hook Test", "Local CBT Hook Test - Message Box");
			// Without a filter, the expected trace holds three window creations before the
			// activation.
			Assert.AreEqual("wc;wc;wc;mba;wd;", m_trace);
		}

		private void OnWindowCreated(NativeWindowHandle window)
		{
			Console.WriteLine("OnWindowCreated : class = {0}, text = {1}", window.ClassName, window.Text);
			Console.Out.Flush();
			m_trace += "wc;";
		}

		private void OnWindowDestroyed(NativeWindowHandle window)
		{
			Console.WriteLine("OnWindowDestroyed : class = {0}, text = {1}", window.ClassName, window.Text);
			Console.Out.Flush();
			m_trace += "wd;";
		}

		private void OnWindowActivated(NativeWindowHandle window)
		{
			Console.WriteLine("OnWindowActivated : class = {0}, text = {1}", window.ClassName, window.Text);
			Console.Out.Flush();
			m_trace += "wa;";
		}

		private void OnMessageBoxActivated(NativeWindowHandle window)
		{
			Console.WriteLine("OnMessageBoxActivated : class = {0}, text = {1}", window.ClassName, window.Text);
			Console.Out.Flush();
			m_trace += "mba;";

			// Closing the dialog from the activation handler makes MessageBox.Show return without
			// a user, so the assertion after it can run.
			window.EndDialog(DialogResult.Abort);
		}

		private static string m_trace;
		private static LocalCbtHook m_hook;
	}
}
