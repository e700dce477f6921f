/*
 * Builds the audio-output menu from the sound controller's outputs when constructed and toggles
 * outputs when an item is chosen. Each gateway output gets its own top-level item. Non-gateway
 * outputs are grouped: two or more sit under one header item that does nothing, while a single one
 * becomes a top-level item under the local-PC text. Output items call OnStartStopStreaming, which
 * asks the sound controller to flip that output and then copies its Enabled state back into the
 * item's Checked flag.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Base.Actions;
using Calbelia.StreamPoint.Source.Engine;


namespace Calbelia.StreamPoint.Source.Engine
{

    internal sealed class SystemActions : ActionItemCollection
    {
        [NonSerialized()]
        private static Log Log = new Log();
        private SystemStates m_states;
        private ISoundController m_soundController;
        private IStreamPoint m_streamPoint;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemActions"/> class.
        /// </summary>
        /// <param name="streamPoint">Instance of <see cref="IStreamPoint"/>.</param>
        /// <param name="soundController">Instance of <see cref="ISoundController"/>.</param>
        public SystemActions(IStreamPoint streamPoint, ISoundController soundController, SystemStates states)
        {
            m_streamPoint = streamPoint;
            m_soundController = soundController;			
            m_states = states;

            // Counts non-gateway outputs during the first pass; the count alone decides how they
            // are laid out below.
            int local = 0;

            // Find gateway
            foreach (IAudioOutput audioOutput in m_soundController.AudioOutputs)
            {
                if (audioOutput.IsGateway)
                {
                    // Each gateway becomes a top-level item built with its location name and
                    // current Enabled state.
                    ActionItem audioItem = new ActionItem( String.Empty,
                        audioOutput.LocationName,
                        new ActionHandler(OnStartStopStreaming),
                        true,
                        audioOutput.Enabled,
                        audioOutput);
                    Add(audioItem);
                }
                else
                {
                    local++;
                }
            }

            // Local speakers present, insert a local item.
            if (local > 0)
            {
                // Two or more local outputs: a header with OnDoNothing holds them as sub-items,
                // and a second pass over AudioOutputs builds those children.
                if (local > 1)
                {
                    ActionItem localAudioItem = new ActionItem(String.Empty,
                        Resources.LocalPCMenuText,
                        new ActionHandler(OnDoNothing),
                        true,
                        false);
                    Add(localAudioItem);

                    bool anyEnabled = false;
                    foreach (IAudioOutput audioOutput in m_soundController.AudioOutputs)
                    {
                        if (!audioOutput.IsGateway)
                        {
                            // Records whether any local output is enabled; the extra check only
                            // avoids reassigning once it is true.
                            if (!anyEnabled && audioOutput.Enabled)
                            {
                                anyEnabled = true;
                            }
                            ActionItem audioItem = new ActionItem(String.Empty,
                                audioOutput.LocationName,
                                new ActionHandler(OnStartStopStreaming),
                                true,
                                audioOutput.Enabled,
                                audioOutput);
                            localAudioItem.SubActionItems.Add(audioItem);
                        }
                    }
                    // Header shows checked if at least one child is enabled, e.g. three local
                    // outputs with one enabled gives Checked true; it is set only here at
                    // construction.
                    localAudioItem.Checked = anyEnabled;
                }
                else if (local == 1)
                {
                    // Exactly one local output: the first pass kept no reference to it, so the
                    // list is scanned again to find it and give it the local-PC label in place of
                    // its location name.
                    foreach (IAudioOutput audioOutput in m_soundController.AudioOutputs)
                    {
                        if (!audioOutput.IsGateway)
                        {
                            ActionItem localAudioItem = new ActionItem(String.Empty,
                                Resources.LocalPCMenuText,
                                new ActionHandler(OnStartStopStreaming),
                                true,
                                audioOutput.Enabled,
                                audioOutput);
                            Add(localAudioItem);							
                        }
                    }
                }
            }
        }

        #endregion

        #region ActionHandlers

		/// <summary>
		/// Empty method for submenu headers.
		/// </summary>
		/// <param name="actionItem">Action item.</param>
		private void OnDoNothing( ActionItem actionItem )
		{
        }

        /// <summary>
        /// Start/Stop streaming.
        /// </summary>
        /// <param name="actionItem">Action item.</param>
        private void OnStartStopStreaming(ActionItem actionItem)
        {
            Log.LogMethodEntry(actionItem.DisplayText);
            // Items without an IAudioOutput tag are skipped, so the handler then only logs.
            IAudioOutput audioOutput = actionItem.Tag as IAudioOutput;
            if (audioOutput != null)
            {
                // Requests the opposite of what the item currently shows; SetOutput's result says
                // whether anything changed.
                bool isChanged = m_soundController.SetOutput(audioOutput, !actionItem.Checked);

                if (isChanged)
                {
                    Log.LogInfo(actionItem.DisplayText + "Chcecked");
                    // Checked is copied from the output's Enabled rather than inverted, so the
                    // menu follows the real state; when nothing changed, Checked stays as it was.
                    actionItem.Checked = audioOutput.Enabled;
                }
            }
            Log.MethodEnd(this.GetType());
        }

        #endregion
    }
}
