/*
 * Contract for a source that raises Ready, exposes its data providers and configuration, and takes
 * a device with its command manager, prompt provider and media remote control through
 * RegisterDevice. The last three are also readable as properties.
 */
using System;

using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// ISource
	//--------------------------------------------------------------------------------
	public interface ISource : IStreamPointConsumable
	{
		// Events
		//-------------------------------
		event EventHandler Ready;

		// Properties
		//-------------------------------
		IDataProviderCollection DataProviders{ get; }
		ISourceConfiguration Configuration{ get; }

		// Methods
		//-------------------------------
		void RegisterDevice(IDevice device, ICommandManager commandManager, IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl);
		ICommandManager CommandManager { get; }
		IPromptProvider PromptProvider { get; }
		IMediaRemoteControl MediaRemoteControl { get; }
	}
}
