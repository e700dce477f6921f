using System;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Engine.Commands
{
	/// <summary>
	/// A command of the engine source (outputs, volume, mute, remote settings and keystrokes),
	/// registered with the command manager by <see cref="Component.RegisterDevice"/>.
	/// </summary>
	public interface IEngineCommand : ICommand, IDisposable
	{
	}
}
