using Calbelia.StreamPoint.Base;

namespace Calbelia.Testing
{
	/// <summary>A sequence of steps with the 041 comparisons (null on a match, else a diagnostic).</summary>
	public interface IExecutionTrace : IBaseExecutionTrace
	{
		void Add(string method, params object[] parameters);
		new void Add(string method, object[] parameters, object result);
	}

	/// <summary>
	/// The 041 trace where a specification lists a call's arguments after its name:
	/// Add("Play", track) expects Play(track); Add("get_X", new object[0], value) a result.
	/// </summary>
	public class ExecutionTrace : BaseExecutionTrace, IExecutionTrace
	{
		public new void Add(string method, params object[] parameters)
		{
			base.Add(new ExecutionStep(method, parameters));
		}

		public new void Add(string method, object[] parameters, object result)
		{
			base.Add(new ExecutionStep(method, parameters, result));
		}
	}
}
