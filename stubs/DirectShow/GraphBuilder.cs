// Stand-in for DirectShow playback (quartz filter graph with an audio renderer): this machine has
// no DirectShow and plays no sound. The graph checks that the file holds audio it can decode
// (through TagLibSharp), then keeps the position, state and volume of a playing clock and raises
// Finished when the clock reaches the file's duration.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Calbelia.StreamPoint.DirectShow
{
	public class GraphBuilder : IDisposable
	{
		private const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
		private const int VFW_E_UNSUPPORTED_STREAM = unchecked((int)0x80040265);
		private const int VFW_E_WRONG_STATE = unchecked((int)0x80040227);

		private enum State { Empty, Stopped, Paused, Running }

		private readonly object m_lock = new object();
		private State m_state = State.Empty;
		private string m_url;
		private string m_renderer;
		private double m_duration;
		private double m_position;
		private readonly Stopwatch m_clock = new Stopwatch();
		private Timer m_endTimer;
		private int m_volume = 100;

		public event EventHandler Finished;

		public void RenderFile(string url)
		{
			RenderFile(url, null);
		}

		/// <summary>Builds the graph of a file to the named renderer (null: the default one).</summary>
		public void RenderFile(string url, string rendererName)
		{
			if (url == null || !File.Exists(url))
				throw new COMException(string.Format("Cannot find {0}", url), VFW_E_NOT_FOUND);
			double duration;
			try
			{
				using (TagLib.File file = TagLib.File.Create(url))
				{
					if ((file.Properties.MediaTypes & TagLib.MediaTypes.Audio) == 0)
						throw new COMException(string.Format("No audio stream in {0}", url), VFW_E_UNSUPPORTED_STREAM);
					duration = file.Properties.Duration.TotalSeconds;
				}
			}
			catch (COMException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new COMException(string.Format("Cannot render {0}: {1}", url, e.Message), VFW_E_UNSUPPORTED_STREAM);
			}
			lock (m_lock)
			{
				StopClock();
				m_url = url;
				m_renderer = rendererName;
				m_duration = duration;
				m_position = 0;
				m_state = State.Stopped;
			}
		}

		public string Renderer { get { return m_renderer; } }

		public double Duration { get { return m_duration; } }

		/// <summary>Seconds from the start of the file.</summary>
		public double CurrentPosition
		{
			get
			{
				lock (m_lock)
					return Math.Min(m_duration, m_position + m_clock.Elapsed.TotalSeconds);
			}
			set
			{
				lock (m_lock)
				{
					bool running = m_state == State.Running;
					StopClock();
					m_position = Math.Max(0, Math.Min(m_duration, value));
					if (running)
						StartClock();
				}
			}
		}

		/// <summary>0 (silent) to 100.</summary>
		public int Volume
		{
			get { return m_volume; }
			set { m_volume = Math.Max(0, Math.Min(100, value)); }
		}

		public void Run()
		{
			lock (m_lock)
			{
				RequireGraph();
				if (m_state != State.Running)
				{
					m_state = State.Running;
					StartClock();
				}
			}
		}

		public void Pause()
		{
			lock (m_lock)
			{
				RequireGraph();
				StopClock();
				m_state = State.Paused;
			}
		}

		public void Stop()
		{
			lock (m_lock)
			{
				StopClock();
				if (m_state != State.Empty)
					m_state = State.Stopped;
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private void RequireGraph()
		{
			if (m_state == State.Empty)
				throw new COMException("No file rendered", VFW_E_WRONG_STATE);
		}

		private void StartClock()
		{
			m_clock.Reset();
			m_clock.Start();
			double remaining = Math.Max(0, m_duration - m_position);
			m_endTimer = new Timer(new TimerCallback(OnEnd), null, (long)(remaining * 1000), Timeout.Infinite);
		}

		private void StopClock()
		{
			if (m_endTimer != null)
			{
				m_endTimer.Dispose();
				m_endTimer = null;
			}
			m_position = Math.Min(m_duration, m_position + m_clock.Elapsed.TotalSeconds);
			m_clock.Reset();
		}

		private void OnEnd(object state)
		{
			lock (m_lock)
			{
				if (m_state != State.Running)
					return;
				StopClock();
				m_position = m_duration;
				m_state = State.Stopped;
			}
			EventHandler handler = Finished;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
