/*
 * Describes the lifecycle of a cancelable job: it is added, started, run, finished, or canceled by
 * the user or by an error, with an event for most stages.
 */
using System;

namespace Calbelia.StreamPoint.Threading
{
	#region IJob

	public interface IJob : ICancelable
	{
		string Id {get;}

		void Add();
		event EventHandler Added;

		void Start();
		event EventHandler Started;

		void Run();
		bool Running {get;}

		void Finish();
		event EventHandler Finished;

		void UserCancel();
		void ErrorCancel(Exception e);
		event OperationCanceledEventHandler Canceled;
	}

	#endregion
}
