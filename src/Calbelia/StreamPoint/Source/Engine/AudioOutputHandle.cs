/*
 * A named system handle carrying one audio output, fixed at construction and exposed read-only;
 * naming and command processing come from SystemHandle.
 */
using Calbelia.Source.Engine.Source.Application.DataProviders;

namespace Calbelia.StreamPoint.Source.Engine
{
    public class AudioOutputHandle : SystemHandle, IAudioOutputHandle
    {
        private IAudioOutput m_audioOutput;

        public AudioOutputHandle(string name, IAudioOutput audioOutput) : base(name)
        {
            m_audioOutput = audioOutput;
        }

        public IAudioOutput AudioOutput
        {
            get { return m_audioOutput; }
        }
    }
}
