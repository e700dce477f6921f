using System;
using System.Collections.Generic;
using iTunesLib;
using System.Collections;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
	/// General mock of an iTunesLibrary playlist collection
	public class MockITPlaylistCollection : AbstractMock, IMock, IITPlaylistCollection
	{
        
		#region constructors
        
		///Default constructor
		public MockITPlaylistCollection()
		{
			// Playlists are keyed by name, so the enumeration order follows hashing and not the
			// order they were added.
			playlists_ = new System.Collections.Hashtable();
		}
        
		#endregion
        
		#region public methods
        
        
		///<summary>
		///Gets an enumerator for the specified collection.
		///</summary>
		public IEnumerator GetEnumerator()
		{
			// The logged result is an enumerator over key/value entries, while the caller receives
			// one over the playlist values only.
			AddExecutionStep(new ExecutionStep("GetEnumerator", null, playlists_.GetEnumerator()));

			return playlists_.Values.GetEnumerator();
		}
        
		#endregion
        
		#region public properties
        
		/// Property for getting or setting the item based on the name index.
		public iTunesLib.IITPlaylist this[String name]
		{
			set
			{
				// Setting through the indexer replaces any entry with the same name; a null name
				// makes Hashtable throw.
				playlists_[name] = value;
			}
			get
			{
				// A name that is not present is logged and returned as null rather than raising an
				// error.
				AddExecutionStep(new ExecutionStep("get_Item", new object[] { name }, playlists_[name]));

				return playlists_[name] as IITPlaylist;
			}
		}


		/// Method for getting the item based on the name index.
		public iTunesLib.IITPlaylist get_ItemByName(String name)
		{
		    // get_Item call logged here
			return this[name];
		}


		/// Property for getting or setting the item based on the Index index.
		public iTunesLib.IITPlaylist this[Int32 Index]
		{
			set
			{
				// The integer indexer holds a single playlist apart from the name table, so every
				// index returns the same object whatever the number.
				itemIITPlaylistInt_ = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_Item", new object[] { Index }, itemIITPlaylistInt_));
				return itemIITPlaylistInt_;
			}
		}

        
		/// Property returning the number of elements in the enumerated collection.
		public Int32 Count
		{
			get
			{
				// The count reflects only the name table; a playlist set through the integer
				// indexer is not counted.
				AddExecutionStep(new ExecutionStep("get_Count", playlists_.Count));
				return playlists_.Count;
			}
			// Assigning Count has no effect; the count follows Add and the name indexer.
			set
			{
			}
		}

		#endregion

		#region mock methods

		public void Add(IITPlaylist playlist)
		{
			// Hashtable.Add throws on a duplicate or null name, so each added playlist needs a
			// distinct, non-null Name; reading Name also logs "get_Name" on a mock playlist.
			playlists_.Add(playlist.Name, playlist);
		}
		#endregion
        
		#region private fields
        
		private System.Collections.Hashtable playlists_;
        
		private iTunesLib.IITPlaylist itemIITPlaylistInt_;
        
	
		#endregion
	}
}
