using System;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// A command run from a key of the remote, with the query of the current menu item.
	/// </summary>
	public interface IRoutedCommand : ICommand
	{
	}
}
