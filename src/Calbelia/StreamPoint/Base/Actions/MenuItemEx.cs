/*
 * A WinForms MenuItem with a public Tag field, so each menu entry can carry the object that
 * produced it.
 */
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Base.Actions
{
	/// <summary>
	/// Summary description for MenuItemEx.
	/// </summary>
	public class MenuItemEx: MenuItem
	{
		#region Member Variables

		/// <summary>
		/// Set by MenuItemRenderer to the ActionItem the entry was built from.
		/// </summary>
		public object Tag;

		#endregion // Member Variables

		#region Constructors / Destructor


		public MenuItemEx()
		{
			
		}

		public MenuItemEx(string txt): base(txt)
		{

		}
		#endregion // Constructors / Destructor
	}
}
