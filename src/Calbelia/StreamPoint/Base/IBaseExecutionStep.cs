namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for IBaseExecutionStep.
	/// </summary>
	public interface IBaseExecutionStep
	{
		/// <summary>
		/// Compared by name in trace Contains(string) and in the strong-similarity check.
		/// </summary>
		string Method  { get; }
		object[] Parameters { get; }
		/// <summary>
		/// A null Result acts as a wildcard when a step is compared with Equals.
		/// </summary>
		object Result  { get; }
	}
}
