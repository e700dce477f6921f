using System;
using System.Collections;
using Microsoft.Win32;
using Calbelia.Diagnostics;
using Calbelia.StreamPoint.Xml;
using System.Collections.Specialized;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Implements a basis for a process runner
	/// </summary>
	[Serializable]
	public class BaseExecutionStep : IBaseExecutionStep
	{
		#region Properties
		/// <summary>
		/// Declared but never assigned or read in this class.
		/// </summary>
		protected StringCollection executionTrace_;
		#endregion


		#region Fields
		private string   method_			= null;
		private object[] parameters_		= null;
		private object   result_			= null;
		#endregion

		
		#region Constructor
		/// <summary>
		/// Leaves Result null, and Equals treats a null Result as matching any result.
		/// </summary>
		public BaseExecutionStep(string method, object[] parameters) : this(method, parameters, null)
		{
		}

		public BaseExecutionStep(string method, object[] parameters, object result)
		{
			this.method_	  = method;
			this.parameters_  = parameters;
			this.result_      = result;
		}
		#endregion

		#region IBaseExecutionStep Members

		public string Method
		{
			get { return method_; }
		}

		public object[] Parameters
		{
			get { return parameters_; }
		}

		public object Result
		{
			get {  return result_; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string that represents the current object.
		/// 
		/// </summary>
		/// <returns>
		/// "Method(Parameters):Result";
		/// </returns>
		public override string ToString()
		{
			// Example: method "Play", parameters {1, "a"}, result true gives "Play(1,a):True".
			string asString = string.Empty;

			asString += Method + "(";
			// Throws if Parameters is null; the trace's Add overloads always pass an array, at
			// least empty.
			for(int i = 0; i < Parameters.Length; i++)
			{
				string separator;
				separator = (i < Parameters.Length - 1) ? "," : "";
				asString += string.Format("{0}{1}", Parameters[i], separator);
			}
			asString += ")";

			// A null Result is left out along with its colon, so "Stop()" means no result was
			// recorded.
			asString += (Result != null ?  ":" + Result : "");

			return asString;
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// 
		/// </summary>
		/// <param name="obj">
		/// The Object to compare with the current Object. 
		///</param>
		/// <returns>
		/// true if the specified Object is equal to the current Object; otherwise, false.
		///</returns>
		public override bool Equals(object obj)
		{
			// Any object that is not a BaseExecutionStep becomes null here and compares unequal.
			return Equals(obj as BaseExecutionStep);
		}

		/// <summary>
		/// Determines whether the specified IBaseExecutionStep is equals
		/// to the current IBaseExecutionStep.
		/// </summary>
		/// <param name="step">
		/// The IBaseExecutionStep to compare with the current IBaseExecutionStep. 
		///</param>
		/// <returns>
		/// true if the specified IBaseExecutionStep is equal to the current IBaseExecutionStep; otherwise, false.
		///</returns>
		public bool Equals(IBaseExecutionStep step)
		{
			// same method, same parameters (if they differs then they belong to different method)
			// same result (if the result was calculableL we have to test if it is equals
			return (!object.ReferenceEquals(step, null) &&
					this.Method.Equals(step.Method) && this.ParametersAreEqual(step.Parameters) && 
					(Result == null || this.Result.Equals(step.Result)));
		}

		/// <summary>
		/// Reference-based hash while Equals compares values, so equal steps can hash differently;
		/// hashed collections will not find them.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Compares element by element with object.Equals, so a null parameter compares without
		/// throwing.
		/// </summary>
		private bool ParametersAreEqual(object[] parameters)
		{
			if(this.Parameters.Length != parameters.Length)
			{
				return false;
			}

			for(int i = 0; i < parameters.Length; i++)
			{
				if(!object.Equals(this.Parameters[i], parameters[i]))
				{
					return false;
				}
			}

			return true;
		}
		#endregion
	}

	/// <summary>
	/// Represents a collection of IBaseExecutionStep
	/// </summary>
	[Serializable]
	public class BaseExecutionTrace : IBaseExecutionTrace, IEnumerable, IEnumerator
	{
		#region Properties
		/// <summary>
		/// Holds IBaseExecutionStep items in insertion order; the comparison methods depend on that
		/// order.
		/// </summary>
		protected ArrayList executionTrace_;
		#endregion

		#region Fields
		/// <summary>
		/// The index of the current item for the built-in enumerator; -1 means before the first
		/// item.
		/// </summary>
		private int enumerator_;
		#endregion

		#region Constructor
		public BaseExecutionTrace()
		{
			this.executionTrace_ = new ArrayList();

			// Places the enumerator before the first item so MoveNext lands on index 0.
			this.Reset();
		}
		#endregion

		#region IBaseExecutionTrace Members

		/// <summary>
		/// Returns a string that represents the current object.
		/// 
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return this.ToString(0);
		}

		/// <summary>
		/// Returns a string that represents the current object with a set of indentation
		/// </summary>
		/// <param name="indent">number of character that has to be used for indentation</param>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public string ToString(int indent)
		{
			string asString = string.Empty;

			// Example with indent 2 and steps A(), B(): "  A()\r\n  B()". With indent 0 the result
			// is "A();B()".
			for(int i = 0; i < this.executionTrace_.Count; i++)
			{
				string spaces, endOfLine;
				spaces    = new string(' ', indent);
				endOfLine = (i == this.executionTrace_.Count-1) ? "" : ((indent > 0) ? "\r\n" : ";"); // do not use Environment.NewLine as it has 2 different value if you use Console or MessageBox !!!
				asString += string.Format("{0}{1}{2}", spaces, this.executionTrace_[i], endOfLine);
			}

			return asString;
		}

		/// <summary>
		/// Returns the number of items in the collection
		/// </summary>
		public int Count
		{
			get { return this.executionTrace_.Count; }
		}

		public IBaseExecutionStep this[int index]
		{
			get 
			{
				// Valid indexes run from 0 to Count-1; an empty trace rejects every index.
				Calbelia.Diagnostics.DesignByContract.Require.InRange(index, "index", 0, this.Count - 1);

				return this.executionTrace_[index] as IBaseExecutionStep;
			}
		}

		/// <summary>
		/// Determines wheter or not an execution step for <paramref name="method"/> is inside the collection.
		/// </summary>
		/// <param name="method">method that has to be contained in the collection</param>
		/// <returns>true if the collection contains the same <paramref name="method"/>, false otherwise</returns>
		public bool Contains(string method)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotEmpty(method, "method");
			foreach(IBaseExecutionStep step in executionTrace_)
			{
				// Matches by name only and ignores parameters and result.
				if(step.Method == method)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Determines wheter or not the execution step for <paramref name="executionStep"/> is inside the collection.
		/// </summary>
		/// <param name="executionStep">execution step that has to be contained in the collection</param>
		/// <returns>true if the collection contains the same <paramref name="executionStep"/>, false otherwise</returns>
		public bool Contains(IBaseExecutionStep executionStep)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotNull(executionStep, "executionStep");
			// ArrayList.Contains uses the step's Equals, so a step with a null Result matches the
			// same call whatever its result.
			return this.executionTrace_.Contains(executionStep);
		}

		/// <summary>
		/// Remove all the items in the container
		/// </summary>
		public void Clear()
		{
			this.executionTrace_.Clear();
		}
		/// <summary>
		/// Creates and adds a new IBaseExecutionStep based on <paramref name="method"/> to the end of the collection.
		/// </summary>
		/// <param name="method">the new execution step where to append to the collection.</param>
		public void Add(string method)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotEmpty(method, "method");
			this.executionTrace_.Add(new BaseExecutionStep(method, new object[0]));
		}

		/// <summary>
		/// Creates and adds a new IBaseExecutionStep based on <paramref name="method"/> and <paramref name="parameters"/> to the end of the collection.
		/// </summary>
		/// <param name="method">method part of the new execution step where to append to the collection.</param>
		/// <param name="parameters">parameters part of the new execution step where to append to the collection.</param>
		public void Add(string method, object[] parameters)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotEmpty(method, "method");
			Calbelia.Diagnostics.DesignByContract.Require.IsNotNull(parameters, "parameters");
			this.executionTrace_.Add(new BaseExecutionStep(method, parameters));
		}

		/// <summary>
		/// Creates and adds a new IBaseExecutionStep based on <paramref name="method"/> and <paramref name="result"/> to the end of the collection.
		/// </summary>
		/// <param name="method">method part of the new execution step where to append to the collection.</param>
		/// <param name="result">result part of the new execution step where to append to the collection.</param>
		public void Add(string method, object result)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotEmpty(method, "method");
			this.executionTrace_.Add(new BaseExecutionStep(method, new object[0], result));
		}

		/// <summary>
		/// Creates and adds a new IBaseExecutionStep based on <paramref name="method"/> and <paramref name="parameters"/> and <paramref name="result"/>
		/// to the end of the collection.
		/// </summary>
		/// <param name="method">method part of the new execution step where to append to the collection.</param>
		/// <param name="parameters">parameters part of the new execution step where to append to the collection.</param>
		/// <param name="result">result part of the new execution step where to append to the collection.</param>
		public void Add(string method, object[] parameters, object result)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotEmpty(method, "method");
			Calbelia.Diagnostics.DesignByContract.Require.IsNotNull(parameters, "parameters");
			this.executionTrace_.Add(new BaseExecutionStep(method, parameters, result));
		}

		/// <summary>
		/// Appends <paramref name="executionStep"/> to the end of the collection.
		/// </summary>
		/// <param name="executionStep">execution step where to append to the collection.</param>
		public void Add(IBaseExecutionStep executionStep)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotNull(executionStep, "executionStep");
			this.executionTrace_.Add(executionStep);
		}

		/// <summary>
		/// Appends the elements of <paramref name="executionSteps"/> to the end of the collection.
		/// </summary>
		/// <param name="executionSteps">the collection whose elements should be added to the end of the collection.</param>
		public void AddRange(IBaseExecutionStep[] executionSteps)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotNull(executionSteps, "executionSteps");
			// Array entries are added as they are, without the null check that Add makes.
			this.executionTrace_.AddRange(executionSteps);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection. 
		/// </summary>
		/// <param name="executionStep">The object to remove from the collection.</param>
		public void Remove(IBaseExecutionStep executionStep)
		{
			Calbelia.Diagnostics.DesignByContract.Require.IsNotNull(executionStep, "executionStep");
			// Removes the first element equal by Equals, with the same wildcard rule for a null
			// Result.
			this.executionTrace_.Remove(executionStep);
		}

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public void RemoveAt(int index)
		{
			Calbelia.Diagnostics.DesignByContract.Require.InRange(index, "index", 0, this.Count - 1);
			this.executionTrace_.RemoveAt(index);
		}

		/// <summary>
		/// Creates a new instance of <see cref="Calbelia.StreamPoint.Base.BaseExecutionTrace"/> 
		/// with similar elements.
		/// </summary>
		/// <returns>A new instance of <see cref="Calbelia.StreamPoint.Base.BaseExecutionTrace"/>.</returns>
		public IBaseExecutionTrace Clone()
		{
			// Don't use AddRange !!! 
			// It won't calls the right Add method
			IBaseExecutionTrace clone = new BaseExecutionTrace();
			// Copies references to the same step objects, so only the list is new and the steps
			// are shared.
			foreach(IBaseExecutionStep step in executionTrace_)
			{
				clone.Add(step);
			}

			return clone;
		}

		/// <summary>
		/// Determines wheter or not this collection, considered as the implementation, is weakly similar to <paramref name="specification"/>.
		/// </summary>
		/// <param name="specification">collection of <see cref="Calbelia.StreamPoint.Base.IBaseExecutionStep"/> representing the specification</param>
		/// <returns>null if this collection is weakly similar to <paramref name="specification"/>, a diagnostic string otherwise.</returns>
		public string WeaklySimilar(IBaseExecutionTrace specification)
		{
			// Runs on clones because the core routine removes elements as it goes; this trace and
			// the caller's specification stay unchanged.
			return this.SimilarCore(specification, this.Clone(), specification.Clone(), SimulationType.WeakTraceSimulation);
		}

		/// <summary>
		/// Determines wheter or not this collection, considered as the implementation, is strongly similar to <paramref name="specification"/>.
		/// </summary>
		/// <param name="specification">collection of <see cref="Calbelia.StreamPoint.Base.IBaseExecutionStep"/> representing the specification</param>
		/// <returns>null if this collection is strongly similar to <paramref name="specification"/>, a diagnostic string otherwise.</returns>
		public string StronglySimilar(IBaseExecutionTrace specification)
		{
			return this.SimilarCore(specification, this.Clone(), specification.Clone(), SimulationType.StrongTraceSimulation);
		}
		/// <summary>
		/// Determines wheter or not this collection, considered as the implementation, is strictly similar to <paramref name="specification"/>.
		/// </summary>
		/// <param name="specification">collection of <see cref="Calbelia.StreamPoint.Base.IBaseExecutionStep"/> representing the specification</param>
		/// <returns>null if this collection is strictly similar to <paramref name="specification"/>, a diagnostic string otherwise.</returns>
		public string StrictlySimilar(IBaseExecutionTrace specification)
		{
			return this.SimilarCore(specification, this.Clone(), specification.Clone(), SimulationType.StrictTraceSimulation);
		}

		/// <summary>
		/// Determines wheter or not this collection, considered as the implementation, is weakly equivalent to <paramref name="specification"/>.
		/// </summary>
		/// <param name="specification">collection of <see cref="Calbelia.StreamPoint.Base.IBaseExecutionStep"/> representing the specification</param>
		/// <returns>null if this collection is weakly equivalent to <paramref name="specification"/>, a diagnostic string otherwise.</returns>
		public string WeaklyEquivalent(IBaseExecutionTrace specification)
		{
			return this.EquivalentCore(specification, this.Clone(), specification.Clone(), SimulationType.WeakEquivalence);
		}

		/// <summary>
		/// Determines wheter or not this collection, considered as the implementation, is strictly equivalent to <paramref name="specification"/>.
		/// </summary>
		/// <param name="specification">collection of <see cref="Calbelia.StreamPoint.Base.IBaseExecutionStep"/> representing the specification</param>
		/// <returns>null if this collection is strictly equivalent to <paramref name="specification"/>, a diagnostic string otherwise.</returns>
		public string StrictlyEquivalent(IBaseExecutionTrace specification)
		{
			return this.EquivalentCore(specification, this.Clone(), specification.Clone(), SimulationType.StrictEquivalence);
		}

		/// <summary>
		/// Enumeration
		/// </summary>
		private enum SimulationType
		{
			WeakTraceSimulation,
			StrongTraceSimulation,
			StrictTraceSimulation,
			WeakEquivalence,
			StrictEquivalence
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that can iterate through a collection.
		/// 
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator GetEnumerator()
		{
			// The trace is its own enumerator, so nested or concurrent foreach loops over one
			// instance share a single cursor and disturb each other.
			this.Reset();
			return this;
		}

		public void Reset()
		{
			this.enumerator_ = -1;
		}

		#endregion

		#region IEnumerator Members

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// 
		/// </summary>
		/// <returns>
		/// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
		///</returns>
		public bool MoveNext()
		{
			this.enumerator_++;
			// Example: with 3 items, calls return true for indexes 0, 1 and 2, then false at 3.
			return (this.enumerator_ < this.executionTrace_.Count);
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// 
		/// </summary>
		/// <returns>
		/// The current element in the collection.
		/// </returns>
		public object Current
		{
			get
			{
				// Valid only after MoveNext has returned true; at -1 or at Count the ArrayList
				// throws.
				return this.executionTrace_[this.enumerator_];
			}
		}
		#endregion

		#region Private method

		/// <summary>
		/// Core method for similarity operation.
		/// Removes similar elements from <paramref name="implementation"/> until no similar elements are left.
		/// </summary>
		/// <param name="initialSpecification">the whole specification</param>
		/// <param name="implementation">implementation steps still to check</param>
		/// <param name="specification">specification steps still to check</param>
		/// <param name="type">kind of similarity to check</param>
		/// <returns>null if we could find a similarity or a diagnostic string otherwise.</returns>
		private string SimilarCore(IBaseExecutionTrace initialSpecification, IBaseExecutionTrace implementation, IBaseExecutionTrace specification, SimulationType type)
		{
			// general case :
			//  if there are no more step in specification
			if(specification.Count == 0)
			{
				// Only strict similarity rejects leftover implementation steps; weak and strong
				// accept them.
				if(type == SimulationType.StrictTraceSimulation && implementation.Count != 0)
				{
					return DiagnosticsString(this, initialSpecification, implementation, specification, type);
				}
				else
				// weak similarity : the remains steps in implementation are not representating because we allow it and only half of similarity
				// strong similarity : step in implementation are simple but representative due to rule if a spec is consume then all similar
				//					   in implementation have to be suppresed
				{
					return null;
				}
			}

			// if there are no more step in implementation but steps remains in specification
			if(implementation.Count == 0)
			{
				// Spec steps are left but no implementation steps remain, so no mode can match.
				return DiagnosticsString(this, initialSpecification, implementation, specification, type);
			}
			else
			{
				// if implementation head is equal to specification head.
				// will be any kind of similarity
				if(implementation[0].Equals(specification[0]))
				{
					// consume specification head and implementation head
					implementation.RemoveAt(0);
					specification.RemoveAt(0);

					// run similarity over the rest.
					return SimilarCore(initialSpecification, implementation, specification, type);
				}
				else
				// if implementation head and specification head are not equals
				{
					// Strict fails on any mismatch. Strong fails only when the extra step's method
					// name appears anywhere in the original specification; unrelated extra calls
					// are skipped.
					if(type == SimulationType.StrictTraceSimulation || 
						(type == SimulationType.StrongTraceSimulation && initialSpecification.Contains(implementation[0].Method)))
					{
						return DiagnosticsString(this, initialSpecification, implementation, specification, type);
					}
					// can only be WeakSimilarity which allows other step in the implementation list
					else
					{
						// remove implementation head and only the head.
						implementation.RemoveAt(0);

						// run similarity over the rest.
						return SimilarCore(initialSpecification, implementation, specification, type );
					}
				}
			}
		}

		/// <summary>
		/// Matches each spec step in order against any position in the implementation, so the
		/// implementation may reorder calls. Recursion depth grows with the specification length.
		/// </summary>
		private string EquivalentCore(IBaseExecutionTrace initialSpecification, IBaseExecutionTrace implementation, IBaseExecutionTrace specification, SimulationType type)
		{
			// general case :
			//  if there are no more step in specification
			if(specification.Count == 0)
			{
				// Only strict equivalence rejects implementation steps left over after every spec
				// step is matched.
				if(type == SimulationType.StrictEquivalence && implementation.Count != 0)
				{
					return DiagnosticsString(this, initialSpecification, implementation, specification, type);
				}
				else
				// weak simulation : the remains steps in implementation are not representating because we allow it and only half of simulation
				// strict simulation : step in implementation are in right order and we allow only half of simulation
				{
					return null;
				}
			}

			// if implementation do not contains head of specification
			// we do not permit any kind of simulation
			if(implementation.Contains(specification[0]))
			{
				// remove spcecification head and the step that matches it inside implementation.
				implementation.Remove(specification[0]);
				// Drops the spec head only after its first match has been removed from the
				// implementation, so duplicate spec steps need as many implementation copies.
				specification.RemoveAt(0);

				// run again simulation over the rest.
				return EquivalentCore(initialSpecification, implementation, specification, type);
			}
			else
			{
				// no simulation found
				return DiagnosticsString(this, initialSpecification, implementation, specification, type);
			}
		}

		#region diagnostics
		private string Symbol(SimulationType type)
		{
			switch(type)
			{
				case SimulationType.WeakTraceSimulation   : return "->";
				case SimulationType.StrongTraceSimulation : return "=>";
				case SimulationType.StrictTraceSimulation : return "<=>";
				case SimulationType.WeakEquivalence		  : return "~>";
				case SimulationType.StrictEquivalence	  : return "<~>"; 
			}

			// Reached only if a new SimulationType value is added without a symbol.
			return "???";
		}

		/// <summary>
		/// The first argument is always this trace as called. The output shows the full traces,
		/// then the marker, then the unmatched remainders.
		/// </summary>
		private string DiagnosticsString(IBaseExecutionTrace initialImplementation, IBaseExecutionTrace initialSpecification, IBaseExecutionTrace implementation, IBaseExecutionTrace specification, SimulationType type)
		{
			return string.Format("{0}\r\n!{1}\r\n{2}\r\nreason\r\n{3}\r\n!{1}\r\n{4}", 
				initialImplementation.ToString(2), Symbol(type), initialSpecification.ToString(2), 
				implementation.ToString(2), specification.ToString(2));
		}
		#endregion
		#endregion
	}
}
