/*
 * Contract for controlling an external application's process and its audio output target, with
 * launch and close notifications, exit enabling and disposal.
 */
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.IO;
using System;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{	
	public interface IApplication : IDisposable, IExitEnabler
	{
		string CurrentAudioSink { get; }
			
		void WaitLoggedIn();
		
		bool Running { get; }
		void Launch();
		
		bool ExitConditionally();
		void Exit();
		
		void StreamToDefault();
		bool StreamTo(IMixer mixer);
		
		event EventHandler Closed;
		event EventHandler Launched;
	}
}
