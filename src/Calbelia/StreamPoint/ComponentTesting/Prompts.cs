/*
 * Manual tests for prompt boxes shown on a connected MediaRemote. SetUp clears the log and takes
 * the prompt provider from the current MediaRemote device. Each test creates now-playing or
 * OK/Cancel boxes, shows them in a set sequence and sleeps so that a person can watch the device.
 * The "TEST SUCCESSFUL" row is written once the sequence finishes without an exception; whether
 * the display looked right is judged by eye.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base ;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Xml;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.ComponentTesting {
	public class Prompts : StreamPointFixture {


		/// <summary>
		/// Semicolon-joined fields: "Name;Artist;Album;1:11;1".
		/// </summary>
		static string NowPlayingMessage = String.Join(";","Name","Artist","Album","1:11","1");
		/// <summary>
		/// The same five-field layout with empty first, fourth and fifth fields: ";Preparing to
		/// play;With WMP;;".
		/// </summary>
		static string PlayerLoadLatencyMessage = String.Join(";","","Preparing to play","With WMP","","");
		
		IPromptProvider		m_promptProvider;
		IBaseExecutionTrace	m_expectedTrace;

		AutoResetEvent m_LaunchOKCancelPrompt1;
		AutoResetEvent m_LaunchOKCancelPrompt2;
		AutoResetEvent m_LaunchOKCancelPrompt3;
		AutoResetEvent m_LaunchOKCancelPrompt4;
		AutoResetEvent m_OKCancelPrompt4Finished;

		[TestFixtureSetUp]
		public void FixtureSetUp() {
			
		}
		
		[TestFixtureTearDown]
		public void FixtureTearDown() {
			
		}
	
		[SetUp]
		public void SetUp() {	
			Log.Clear() ;
			// With no device connected, SetUp shows a message and returns before it creates the
			// provider or the events.
			if (CurrentMediaRemoteDevice == null) {
				MessageBox.Show("Please connect a MediaRemote for this test");
				return;
			}
			// An "as" cast, so the provider is null if the device does not implement
			// IPromptProvider.
			m_promptProvider = CurrentMediaRemoteDevice as IPromptProvider;
			m_LaunchOKCancelPrompt1    = new AutoResetEvent(false);
			m_LaunchOKCancelPrompt2    = new AutoResetEvent(false);
			m_LaunchOKCancelPrompt3    = new AutoResetEvent(false);
			m_LaunchOKCancelPrompt4    = new AutoResetEvent(false);
			m_OKCancelPrompt4Finished  = new AutoResetEvent(false);
			m_expectedTrace = new BaseExecutionTrace();		

		}
		
		[TearDown]
		public void TearDown() {
		}
	
		[Test(TestType.Functional,
			"PROMPTS : test 2 : 1 Now Playing (close after 3s)")]
		public void PromptsTest2()	{
			IPromptBox promptBox;
			promptBox = m_promptProvider.CreateNowPlaying(NowPlayingMessage);
			promptBox.Show();
			// Keeps the box on screen for 3 seconds before the explicit close.
			Thread.Sleep(3000);
			// wait 3 seconds, then make sure it is closed
			// maually check that promptBox has not leaked
			promptBox.ClosePromptIfDisplayed();
			Log.Value("PromptsTest2", "TEST SUCCESSFUL", String.Empty);
		}

		
		[Test(TestType.Functional,
			"PROMPTS : test 3 : 2 Now playing : player load latency then track info")]
		public void PromptsTest3()	{
			IPromptBox	promptBox;
			promptBox = m_promptProvider.CreateNowPlaying(PlayerLoadLatencyMessage);
			promptBox.Show();
			Thread.Sleep(2000);
			// Reuses the variable for a second box, so only the box showing track info gets the
			// explicit close.
			promptBox = m_promptProvider.CreateNowPlaying(NowPlayingMessage);
			promptBox.Show();
			Thread.Sleep(3000);
			// wait 3 seconds, then make sure it is closed
			// maully check that promptBox has not leaked
			promptBox.ClosePromptIfDisplayed();
			Log.Value("PromptsTest3", "TEST SUCCESSFUL", String.Empty);
		}


		[Test(TestType.Functional,
			"PROMPTS : test 4 : Now Playing : 3 promptBox.Show() in a row then close")]
		public void PromptsTest4()	{
			IPromptBox	promptBox;
			promptBox = m_promptProvider.CreateNowPlaying(NowPlayingMessage);
			promptBox.Show();
			// Shows the same box three times in a row to exercise repeated Show calls on one
			// instance.
			promptBox.Show();
			promptBox.Show();
			Thread.Sleep(2000);
			if (promptBox != null)
				promptBox.ClosePromptIfDisplayed();
			Log.Value("PromptsTest4", "TEST SUCCESSFUL", String.Empty);
		}

		[Test(TestType.Functional,
			"PROMPTS : test 5 : OK Cancel : 3 promptBox.Show() in a row")]
		public void PromptsTest5()	{
			IPromptBox	promptBox;
			promptBox = m_promptProvider.CreatePrompt("title", "message", 
				PromptSubType.OkCancel);
			// The OK/Cancel box is shown three times and never closed by the test.
			promptBox.Show();
			promptBox.Show();
			promptBox.Show();
			Log.Value("PromptsTest5", "TEST SUCCESSFUL", String.Empty);
		}

		[Test(TestType.Functional,
			"PROMPTS : test 6 : NowPlaying + sleep(3000) + 2 OK Cancel")]
		public void PromptsTest6()	{
			IPromptBox	promptBox;
			promptBox = m_promptProvider.CreateNowPlaying(NowPlayingMessage);
			IPromptBox	promptBox2;
			promptBox2 = m_promptProvider.CreatePrompt("title", "message", 
				PromptSubType.OkCancel);
			promptBox.Show();
			// The now-playing box stays up for 3 seconds before the OK/Cancel box is shown twice
			// on top of it.
			Thread.Sleep(3000);
			promptBox2.Show();
			promptBox2.Show();
			Log.Value("PromptsTest6", "TEST SUCCESSFUL", String.Empty);
		}
	}
}
