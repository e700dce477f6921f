using System;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for IStreamPointConsumable.
	/// </summary>
	public interface IStreamPointConsumable : IDisposable
	{
		Calbelia.StreamPoint.Base.Actions.ActionItemCollection Actions { get; }
		/// <summary>
		/// The actions and states this consumer contributes; Initialize is expected before use.
		/// </summary>
		StateCollection States { get; }

		void Initialize();
	}
}
