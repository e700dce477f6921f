namespace Calbelia.StreamPoint
{
	/// <summary>
	/// Defines a cancelation filter for processes that need to support long timeOut
	/// and that should be able to cancel the Retry operation on criteria
	/// </summary>
	public interface ICancelable
	{
		/// <summary>
		/// Write-only, so callers can request a stop but cannot read the flag back through this
		/// interface.
		/// </summary>
		bool CancelRequested
		{
			set;
		}
	}
}
