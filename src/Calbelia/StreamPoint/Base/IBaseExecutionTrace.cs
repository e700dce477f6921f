/*
 * Defines an ordered, enumerable list of recorded execution steps, each a method name with
 * optional parameters and result, that can be built up, edited, copied and compared with another
 * trace taken as the specification.
 */
using System.Collections;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for IBaseExecutionTrace.
	/// </summary>
	public interface IBaseExecutionTrace : IEnumerable
	{
		int Count { get; }
		IBaseExecutionStep this[int index] { get; }

		bool Contains(string method);
		bool Contains(IBaseExecutionStep executionStep);

		string ToString(int indent);

		void Clear();
		void Add(string method);
		void Add(string method, object[] parameters);
		void Add(string method, object result);
		void Add(string method, object[] parameters, object result);
		void Add(IBaseExecutionStep executionStep);
		void AddRange(IBaseExecutionStep[] executionSteps);
		void Remove(IBaseExecutionStep executionStep);
		void RemoveAt(int index);
		IBaseExecutionTrace Clone();

		/// <summary>
		/// In BaseExecutionTrace these comparisons return null on a match and a diagnostic text
		/// otherwise.
		/// </summary>
		string WeaklySimilar(IBaseExecutionTrace specification);
		string StronglySimilar(IBaseExecutionTrace specification);
		string StrictlySimilar(IBaseExecutionTrace specification);

		string WeaklyEquivalent(IBaseExecutionTrace specification);
		string StrictlyEquivalent(IBaseExecutionTrace specification);
	}
}
