/*
 * Item whose integer key lives in the property table under "Key" and is mirrored to an
 * IKeyedHandle by the Key setter.
 */
using System;

using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// KeyedItem
	//--------------------------------------------------------------------------------
	public abstract class KeyedItem : ItemBase
	{
		// Constants
		//-------------------------------
		public const string KeyPropertyName = "Key";
		public const int NoKey = -1;

		// Properties
		//-------------------------------
		public int Key
		{
			// A missing value converts to 0, and non-numeric text throws FormatException.
			get{ return Convert.ToInt32(this[KeyPropertyName]); }
			set
			{ 
				this[KeyPropertyName] = value.ToString();
				m_keyedHandle.Key = value;
			}
		}

		// Data members
		//-------------------------------
		IKeyedHandle m_keyedHandle;

		// Construction
		//-------------------------------
		public KeyedItem(int key, IKeyedHandle handle) : base(handle)
		{
			m_keyedHandle = handle;
			// The constructor writes only the property, not the handle's Key.
			this[KeyPropertyName] = key.ToString();
		}
	}
}
