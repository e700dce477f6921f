using Calbelia.StreamPoint.Base;

namespace Calbelia.Testing
{
	/// <summary>A call recorded by a mock, or expected by a test: the 041 base step.</summary>
	public interface IExecutionStep : IBaseExecutionStep
	{
	}

	/// <summary>
	/// A recorded or expected call; absent parameters become an empty array, so a step made from
	/// a property read compares with a specification step added without parameters.
	/// </summary>
	public class ExecutionStep : BaseExecutionStep, IExecutionStep
	{
		public ExecutionStep(string method) : this(method, null, null)
		{
		}

		public ExecutionStep(string method, object result) : this(method, null, result)
		{
		}

		public ExecutionStep(string method, params object[] parameters) : this(method, parameters, null)
		{
		}

		public ExecutionStep(string method, object[] parameters, object result)
			: base(method, parameters ?? new object[0], result)
		{
		}
	}
}
