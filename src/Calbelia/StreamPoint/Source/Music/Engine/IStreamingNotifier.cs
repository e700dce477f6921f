/*
 * Disposable notifier that holds a set-only executing command and declares the same device-idle
 * and prompt-answer handlers as the music command.
 */
using System;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public interface IStreamingNotifier: IDisposable
    {
        Commands.IMusicCommand ExecutingCommand
        {
            set;
        }
        void OnDeviceIdle(object sender, EventArgs e);
        void OnNonBlockingPromptAnsweredByTheUser(object sender, Calbelia.StreamPoint.Base.PromptBoxAnsweredEventArgs e);
    }
}
