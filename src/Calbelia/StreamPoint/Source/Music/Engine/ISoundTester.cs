/*
 * Disposable tester that plays to a given audio output; instances come from the music source's
 * factory method.
 */
using System;
using Calbelia.StreamPoint.Source.Engine;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface ISoundTester: IDisposable
    {
        void Play(IAudioOutput audioOutput);
    }
}
