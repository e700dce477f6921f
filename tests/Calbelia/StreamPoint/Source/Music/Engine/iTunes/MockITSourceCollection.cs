using System;
using System.Collections.Generic;
using iTunesLib;
using System.Collections;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
	/// General mock of an iTunesLibrary source collection
	public class MockITSourceCollection : AbstractMock, IMock, IITSourceCollection
	{
        
		#region constructors
        
		///Default constructor
		public MockITSourceCollection()
		{
			// Sources are keyed by name; enumeration of this table is not used, GetEnumerator
			// relies on its callback.
			sources_ = new System.Collections.Hashtable();
		}
        
		#endregion
        
		#region delegates
        
		/// Delegate for method GetEnumerator
		public delegate IEnumerator GetEnumeratorDelegate();
        
		#endregion
        
		#region public methods

		/// Property for the callback for method GetEnumerator
		public GetEnumeratorDelegate GetEnumeratorCallBack
		{
			set
			{
				getEnumeratorCallBack_ = value;
			}
		}


		///<summary>
		///Gets an enumerator for the specified collection.
		///</summary>
		public IEnumerator GetEnumerator()
		{
			// Call the method implementation
			IEnumerator getEnumeratorReturn_ = getEnumeratorCallBack_ == null ? null : getEnumeratorCallBack_();
			
			// Log the method and its results
			AddExecutionStep(new ExecutionStep("GetEnumerator", null, getEnumeratorReturn_));

			// Without a callback this returns null, so a foreach over the collection throws; tests
			// that enumerate sources must set GetEnumeratorCallBack.
			return getEnumeratorReturn_;
		}        
		#endregion
        
		#region public properties
        
		/// Property for getting or setting the item based on the name index.
		public iTunesLib.IITSource this[String name]
		{
			set
			{
				// Replaces any source already stored under the same name.
				sources_[name] = value;
			}
			get
			{
				// A missing name is logged and returned as null, not raised as an error.
				AddExecutionStep(new ExecutionStep("get_Item", new object[] { name }, sources_[name]));

				return sources_[name] as IITSource; ;
			}
		}


		/// Method for getting the item based on the name index.
		public iTunesLib.IITSource get_ItemByName(String name)
		{
		    // get_Item call logged here
			return this[name];
		}


		/// Property for getting or setting the item based on the Index index.
		public iTunesLib.IITSource this[Int32 Index]
		{
			set
			{
				// One stored source answers every integer index.
				itemIITSourceInt_ = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_Item", new object[] { Index }, itemIITSourceInt_));
				return itemIITSourceInt_;
			}
		}

        
		/// Property returning the number of elements in the enumerated collection.
		public Int32 Count
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Count", sources_.Count));
				// Only sources added by name are counted; the integer indexer and the enumerator
				// callback do not affect Count.
				return sources_.Count;
			}
			// Assignments to Count are ignored.
			set
			{
			}
		}

		#endregion

		public void Add(IITSource source)
		{
			// Duplicate or null names make Hashtable.Add throw; reading Name on a mock source also
			// logs "get_Name".
			sources_.Add(source.Name, source);
		}

		#region private fields
        
		private System.Collections.Hashtable sources_;
        
		private iTunesLib.IITSource itemIITSourceInt_;
        
	
		// Variable holding callback for method GetEnumerator
		private GetEnumeratorDelegate getEnumeratorCallBack_ = null;
        
		#endregion
	}
}
