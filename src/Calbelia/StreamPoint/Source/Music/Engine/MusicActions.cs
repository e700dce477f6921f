/*
 * Adds one synchronize action to the collection for a music component; its handler calls the
 * component's AggregateAll, logging before and after, and catches any exception so that a failure
 * is logged instead of reaching the caller.
 */
using System;

using Calbelia.StreamPoint.Base.Actions;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    internal sealed class MusicActions : ActionItemCollection
    {
        public MusicActions(Component musicComponent)
        {
            m_musicComponent = musicComponent;

            m_synchronizeLibraryAction = new ActionItem(
                string.Empty,
                Resources.SynchronizeActionText,
                OnSynchronizeLibrary);
            // Registering the item is what makes it part of this collection.
            this.Add(m_synchronizeLibraryAction);
        }

        private void OnSynchronizeLibrary(ActionItem actionItem)
        {
            try
            {
                Log.Info("Synchronizing Libraries");
                m_musicComponent.AggregateAll();
            }
            catch (Exception exception)
            {
                Log.Error(exception);
            }
            finally
            {
                // Runs in finally, so this message is logged even after a failure.
                Log.Info("Synchronized Libraries");
            }
        }

        private ActionItem m_synchronizeLibraryAction;
        private Component  m_musicComponent;

        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
    }
}
