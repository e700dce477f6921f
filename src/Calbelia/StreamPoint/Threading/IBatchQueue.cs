/*
 * Contract for a disposable queue of jobs that are added, started, and cancelled one at a time or
 * together.
 */
using System;
using System.Globalization;

namespace Calbelia.StreamPoint.Threading
{
	public interface IBatchQueue : IDisposable
	{
		CultureInfo CurrentUICulture {get;set;}
		void Start();
		void Add(IJob job);
		void Cancel(IJob job);
		void CancelPendingJobs();
		void CancelAll();
	}
}
