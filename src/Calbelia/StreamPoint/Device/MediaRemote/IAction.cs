namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This is an action as understand by the media remote
	/// </summary>
	public interface IAction
	{
		/// <summary>
		/// Gets the remote action code.
		/// </summary>
		/// <value>The remote action code.</value>
		byte Code {get;}

		/// <summary>
		/// Gets the remote action parameters (can be empty).
		/// </summary>
		/// <value>The remote action parameters.</value>
		byte[] Parameters{get;}

		/// <summary>
		/// Gets whether the action is executable on the PC.
		/// </summary>
		bool IsExecutableOnPC{get;}

		/// <summary>
		/// Gets the key sequence corresponding to this action.
		/// </summary>
		string Sequence {get;}

		/// <summary>
		/// Gets the name that corresponds to this action code.
		/// </summary>
		string Name {get;}

	}
}
