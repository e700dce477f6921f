using System;

namespace Calbelia.Threading
{
	/// <summary>
	/// A unit of work run by an <see cref="ActivationQueue"/>. Run must end by calling
	/// queue.StartNext(this), at once or later, to let the next item run.
	/// </summary>
	public abstract class ActivationItem
	{
		public abstract void Run(ActivationQueue queue);

		public abstract void Completed(object context);

		public abstract void Canceled(object context, bool isCurrent);

		public abstract object Key { get; }

		/// <summary>
		/// Called by ActivationQueue.Start after queuing; an item may block here until it has run.
		/// </summary>
		public virtual void Wait()
		{
		}
	}
}
