using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	/// <summary>
	/// AbstractSource provides convenience access to members that most Source need.
	/// </summary>
	public abstract class AbstractSource : Disposable
	{
		//=======================================================================================
		// AbstractSource { protected/public Methods/Properties + Data members + Construction }
		//=======================================================================================

		// Protected
		//---------------------------

		/// <summary>The associated Device for this source</summary>
		protected IDevice m_device;

		/// <summary>The CommandManager for this source</summary>
		protected ICommandManager m_commandManager;

		/// <summary>The PromptProvider for this source</summary>
		protected IPromptProvider m_promptProvider;

		/// <summary>The MediaRemoteControl for this source</summary>
		protected IMediaRemoteControl m_mediaRemoteControl;

		/// <summary>
		/// The device, command manager, prompt provider and remote control stay null until a
		/// derived class assigns the protected fields.
		/// </summary>
		public AbstractSource()
		{
		}

		// Properties
		//---------------------------
		public IDevice Device { get { return m_device; } }
		/// <summary>
		/// These getters match the ISource members of the same names, so a derived source can
		/// satisfy that part of the interface by inheritance.
		/// </summary>
		public ICommandManager CommandManager { get { return m_commandManager; } }
		public IPromptProvider PromptProvider { get { return m_promptProvider; } }
		public IMediaRemoteControl MediaRemoteControl { get { return m_mediaRemoteControl; } }
	}
}
