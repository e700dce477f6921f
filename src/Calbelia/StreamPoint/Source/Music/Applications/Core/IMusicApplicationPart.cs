/*
 * A component of a music application, carrying a settable id and a link to its parent; it is
 * disposable and cancelable.
 */
using System;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	#region Interfaces
	public interface IMusicApplicationPart : IDisposable, ICancelable
	{
		MusicApplicationIds Id { get; set; }
		
		IMusicApplication Parent { get; }
	}
	#endregion
}
