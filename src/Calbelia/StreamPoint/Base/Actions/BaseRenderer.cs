namespace Calbelia.StreamPoint.Base.Actions
{
	/// <summary>
	/// do not rename, otherwise preferences need to be adapted!!
	/// </summary>
	public abstract class BaseRenderer
	{
		/// <summary>
		/// Either a Menu or a ContextMenu, depending on which MenuItemRenderer constructor was
		/// used.
		/// </summary>
		protected object m_renderInto;

		protected ActionItemCollection m_actionItems;

		public abstract void Render();

		public BaseRenderer(ActionItemCollection actionItems, object renderInto)
		{
			m_renderInto = renderInto;
			m_actionItems = actionItems;
		}
	}
}
