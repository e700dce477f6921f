using System;
using System.Windows.Forms;
using Calbelia.Runtime.Remoting;

namespace Calbelia.StreamPoint.Main.Launcher
{
	/// <summary>
	/// Start of Streampoint.exe: the first start publishes the engine and runs it; a later start
	/// hands its arguments to the running engine.
	/// </summary>
	public class Launcher
	{
		[STAThread]
		static void Main(string[] args)
		{
			// The hidden main form is made on this thread first, so that commands handed on by a
			// later start run here, once the message loop runs.
			Calbelia.Windows.Forms.ControlServices.MainForm.Instance.ToString();
			try
			{
				// Throws AlreadyPublishedException when an engine runs already.
				Calbelia.StreamPoint.Server.Engine.Start();
			}
			catch (AlreadyPublishedException)
			{
				StreamPointEngine.Get().Automate(args);
				return;
			}
			Calbelia.StreamPoint.Server.Engine engine = Calbelia.StreamPoint.Server.Engine.Instance;
			try
			{
				engine.Initialize(args);
				Application.Run();
			}
			finally
			{
				engine.Dispose();
			}
		}
	}
}
