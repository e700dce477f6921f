using System;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// Musicmatch's remote object: commands sent to the program, whose answers and notifications
	/// are posted to the registered window as InteropWindowMessage (WParam: the data handle given
	/// to RetrieveData, LParam: the command or notification).
	/// </summary>
	public interface ISupportRemote : IDisposable
	{
		void RegisterInteropWindow(IWin32Window hWnd);
		void AsyncCommand(IWin32Window hSrc, int cmd);
		void AsyncCommandWithData(IWin32Window hSrc, int cmd, string data);
		string RetrieveData(int hData);
		string InteropWindowMessage { get; }
	}
}
