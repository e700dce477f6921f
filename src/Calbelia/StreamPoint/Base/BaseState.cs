/*
 * Holds an on/off flag and notifies StateChanged subscribers only when SetState actually changes
 * the flag.
 */
using System.Runtime.CompilerServices;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for BaseState.
	/// </summary>
	public abstract class BaseState
	{
		#region Constructors / Destructor

		protected BaseState()
		{}

		/// <summary>
		/// m_turnedOn starts false, so passing false raises nothing; passing true calls the virtual
		/// RaiseStateChanged before any derived constructor body has run.
		/// </summary>
		protected BaseState(bool isTurnedOn)
		{
			SetState(isTurnedOn);
		}
		#endregion // Constructors / Destructor

		#region Properties

		#endregion // Properties

		#region Methods

		public event StateChangeHandler StateChanged
		{
			// Synchronized accessors lock on the instance while the delegate is combined or
			// removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				m_stateChanged += value;					
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				m_stateChanged -= value;
			}
		}
				
		protected void SetState(bool isTurnedOn)
		{
			// Repeated calls with the current value are ignored, so listeners hear only real
			// transitions.
			if (m_turnedOn != isTurnedOn)
			{
				m_turnedOn = isTurnedOn;

				RaiseStateChanged();
			}
		}

		protected virtual void RaiseStateChanged()
		{
			if (m_stateChanged != null)
			{
				m_stateChanged(this);
			}
		}
		#endregion // Methods

		#region Member Variables
		
		protected bool m_turnedOn;

		private StateChangeHandler m_stateChanged;
		#endregion // Member Variables
	}
}
