namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for Handle.
	/// </summary>
	public interface IHandle
	{
		#region Methods
		/// <summary>
		/// Dispatches by command id; the parameters depend on the command.
		/// </summary>
		void Process(string commandId, params object[] parameters);
		#endregion
	}
}
