/*
 * Builds WinForms menu items from an ActionItemCollection and routes their clicks back to the
 * actions. Render walks the top-level actions, and AddMenuItems recurses into SubActionItems so
 * that the menu tree mirrors the action tree. Each created MenuItemEx stores its ActionItem in
 * Tag, and OnMenuItemClick reads it back to call Execute.
 */
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Base.Actions
{
	/// <summary>
	/// Displays action items (menus, context menus, etc.etc.)
	/// Here, you must render menu items AS ACTIONS, NOT NORMALLY.
	/// </summary>
	public class MenuItemRenderer : BaseRenderer
	{
		#region Constructors / Destructor

		/// <summary>
		/// Creates a MenuItemRenderer instance.
		/// </summary>
		/// <param name="actions"> The ActionItemCollection to be rendered </param>
		/// <param name="parentMenu"> The parent menu </param>
		public MenuItemRenderer(ActionItemCollection actions, System.Windows.Forms.Menu parentMenu)
			: base(actions, parentMenu)
		{
		}

		public MenuItemRenderer(ActionItemCollection actions, ContextMenu parentMenuItem)
			: base(actions, parentMenuItem)
		{
		}
		#endregion // Constructors / Destructor


		#region Methods

		public override void Render()
		{
			// When the target is not a ContextMenu, the else branch casts it to Menu, which throws
			// InvalidCastException for any other object.
			if (m_renderInto is ContextMenu)
			{
				var parent = (ContextMenu) m_renderInto;

				foreach (ActionItem action in m_actionItems)
				{
					AddMenuItems(parent, action);
				}
			}
			else
			{
				var parent = (System.Windows.Forms.Menu) m_renderInto;

				foreach (ActionItem action in m_actionItems)
				{
					AddMenuItems(parent, action);
				}
			}
		}

		private void AddMenuItems(System.Windows.Forms.Menu parentMenu, ActionItem actionItem)
		{
			MenuItemEx objMenuItem = null;
			// Enabled and Checked are copied once here, so later changes to the ActionItem do not
			// reach an already rendered menu item.
			objMenuItem = new MenuItemEx(actionItem.DisplayText)
			              	{
			              		Enabled = actionItem.Enabled, Checked = actionItem.Checked, Tag = actionItem
			              	};
			objMenuItem.Click += OnMenuItemClick;
			parentMenu.MenuItems.Add(objMenuItem);
			if (actionItem.HasActionItems)
			{
				foreach (ActionItem subAction in actionItem.SubActionItems)
				{
					// objMenuItem is a MenuItem and therefore a Menu, so this selects the Menu
					// overload; recursion depth equals the depth of the action tree.
					AddMenuItems(objMenuItem, subAction);
				}
			}
		}

		/// <summary>
		/// Same steps as the Menu overload; only the top level goes through here, because children
		/// always recurse through the Menu overload.
		/// </summary>
		private void AddMenuItems(ContextMenu parentMenuItem, ActionItem actionItem)
		{
			MenuItemEx objMenuItem = null;
			objMenuItem = new MenuItemEx(actionItem.DisplayText)
			              	{
			              		Enabled = actionItem.Enabled, Checked = actionItem.Checked, Tag = actionItem
			              	};
			objMenuItem.Click += OnMenuItemClick;
			parentMenuItem.MenuItems.Add(objMenuItem);
			if (actionItem.HasActionItems)
			{
				foreach (ActionItem subAction in actionItem.SubActionItems)
				{
					AddMenuItems(objMenuItem, subAction);
				}
			}
		}

		private void OnMenuItemClick(object sender, System.EventArgs e)
		{
			var objMenuItemEx = sender as MenuItemEx;
			// Tag holds the ActionItem assigned when the item was created, so the cast recovers
			// the action behind the clicked entry.
			var objActionItem = objMenuItemEx.Tag as ActionItem;
			objActionItem.Execute();
		}

		#endregion // Methods

	}
}
