using System;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// A command run on an item of a menu, through the item's handle (<see cref="IHandle.Process"/>).
	/// </summary>
	public interface IDirectCommand : ICommand
	{
	}
}
