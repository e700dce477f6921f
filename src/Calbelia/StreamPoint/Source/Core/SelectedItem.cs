/*
 * Item carrying a handle and a read-only name set at construction; the name is held apart from the
 * property table, so a sort criterion on "Name" reads null unless that property is also set.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// SelectedItem
	//--------------------------------------------------------------------------------
	public class SelectedItem : ItemBase, IItem
	{
		// Properties
		//-------------------------------
		public string Name{ get{ return m_name; } }

		// Data members
		//-------------------------------
		private string m_name;

		// Construction
		//-------------------------------
		public SelectedItem(string name, IHandle handle) : base(handle)
		{
			m_name = name;
		}
	}
}
