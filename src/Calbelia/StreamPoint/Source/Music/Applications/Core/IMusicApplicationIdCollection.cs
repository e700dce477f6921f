/*
 * Ordered list of music application ids that maps position to id and id to position, with a
 * Changed event for observers of edits.
 */
using System;
using System.Collections;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	public interface IMusicApplicationIdCollection : IEnumerable
	{
		#region Events
		event EventHandler Changed;
		#endregion
		
		#region Operations
		Int32 Count { get; }
		
		bool Contains(MusicApplicationIds id);
		
		MusicApplicationIds this[Int32 index] { get; }
		Int32 this[MusicApplicationIds id] { get; }
		
		void Clear();
		void Add(MusicApplicationIds id);
		void Insert(Int32 index, MusicApplicationIds id);
		void Remove(MusicApplicationIds id);
		#endregion
	}
}
