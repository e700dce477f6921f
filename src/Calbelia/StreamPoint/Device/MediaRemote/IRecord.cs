#region [rgn] Imports

using Calbelia.StreamPoint.Base;

#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region [rgn] IRecord Interface Declaration

	/// <summary>
	/// Interface allowing recording and performance trace.
	/// </summary>
	internal interface IRecord
	{
        #region [rgn] Properties

        #region [rgn] MUT Property Declaration

        /// <summary>
        /// Gets the lock object, used for synchronization.
        /// </summary>
        /// <remarks>Making this member internal allows <see cref="BaseExecutionTrace"/>
        /// to lock the current recording without the need to reference the code Source.Core.
        /// </remarks>
        object MUT
        {
            // Both recording and BaseExecutionTrace must lock this object, or recording and trace
            // reads can interleave.
            get;
        }
        #endregion

        #region [rgn] Trace Property

        /// <summary>
        /// Gets the performanec trace.
        /// </summary>
        IBaseExecutionTrace Trace
        {
            get;
        }
        #endregion

        #endregion

        #region [rgn] Recording Methods

        /// <summary>
        /// Starts the recording of pertinant information.
        /// </summary>
        void StartRecording();

        /// <summary>
        /// Stops the recording of pertinant information.
        /// </summary>
        void StopRecording();
        #endregion
	}

	#endregion
}
