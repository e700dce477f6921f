using System;

using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Engine.Commands;

namespace Calbelia.StreamPoint.Monitor
{
    public partial class DataProviderForm
    {
        /// <summary>
        /// Plays the previous track of the DJ list, as the remote's Previous key does.
        /// </summary>
        private void OnPrevious(object sender, EventArgs e)
        {
            MusicComponent.CommandManager.GetRoutedCommand(Previous.CommandId).Execute(new Query());
        }

        /// <summary>
        /// Plays the next track of the DJ list, as the remote's Next key does.
        /// </summary>
        private void OnNext(object sender, EventArgs e)
        {
            MusicComponent.CommandManager.GetRoutedCommand(Next.CommandId).Execute(new Query());
        }
    }
}
