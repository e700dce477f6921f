// Stand-in for DirectShow playback of a short sound to a named audio device (no sound here):
// the device is one of the simulated WinMM's, the file is rendered by the GraphBuilder stand-in
// and Finished is raised at its end.
using System;

namespace Calbelia.StreamPoint.DirectShow
{
	/// <summary>The named audio device cannot be opened.</summary>
	public class AudioPlaybackDeviceNotAvailableException : Exception
	{
		public AudioPlaybackDeviceNotAvailableException(string message) : base(message) {}
	}

	public class AudioPlayback : IDisposable
	{
		private GraphBuilder m_graph;

		public event EventHandler Finished;

		/// <summary>Plays the file to the device of the given friendly name.</summary>
		public void Play(string url, string deviceFriendlyName)
		{
			if (Calbelia.Stubs.Audio.WinMM.Find(deviceFriendlyName) == null)
				throw new AudioPlaybackDeviceNotAvailableException("No audio device named " + deviceFriendlyName);
			Stop();
			m_graph = new GraphBuilder();
			m_graph.Finished += new EventHandler(OnGraphFinished);
			m_graph.RenderFile(url, deviceFriendlyName);
			m_graph.Run();
		}

		public void Stop()
		{
			if (m_graph == null)
				return;
			m_graph.Finished -= new EventHandler(OnGraphFinished);
			m_graph.Dispose();
			m_graph = null;
		}

		public void Dispose()
		{
			Stop();
		}

		private void OnGraphFinished(object sender, EventArgs e)
		{
			EventHandler handler = Finished;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
