namespace Calbelia.StreamPoint.Base.Actions
{
	/// <summary>
	/// Serves as a base class for the different action implementations.
	/// </summary>
	public class ActionItem
	{
		#region Member Variables

		private ActionItemCollection m_subActionItems;
		private string m_name;
		private string m_displayText;
		private string m_toolTip;
		private bool m_enabled;
		private bool m_checked;
		private ActionHandler m_handler;
		private object m_tag;
		private ActionItemCollection m_parent = null;

		#endregion


		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ActionItem"/> class.
		/// </summary>
		protected ActionItem()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ActionItem"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="displayText">The text that identifies the action in the UI.</param>
		/// <param name="handler">The handler which method will be triggered on <see cref="Execute"/>.</param>
		public ActionItem(string name, string displayText, ActionHandler handler) : this(name, displayText, handler, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ActionItem"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="displayText">The text that identifies the action in the UI.</param>
		/// <param name="handler">The handler which method will be triggered on <see cref="Execute"/>.</param>
		/// <param name="enabled">An enabled action.</param>
		public ActionItem(string name, string displayText, ActionHandler handler, bool enabled) : this(name, displayText, handler, enabled, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ActionItem"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="displayText">The text that identifies the action in the UI.</param>
		/// <param name="handler">The handler which method will be triggered on <see cref="Execute"/>.</param>
		/// <param name="isEnabled">if set to <c>true</c> the action will be enabled.</param>
		/// <param name="isChecked">if set to <c>true</c> the action will be checked.</param>
		public ActionItem(string name, string displayText, ActionHandler handler, bool isEnabled, bool isChecked) : this(name, displayText, handler, isEnabled, isChecked, null)
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ActionItem"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="displayText">The text that identifies the action in the UI.</param>
		/// <param name="handler">The handler which method will be triggered on <see cref="Execute"/>.</param>
		/// <param name="isEnabled">if set to <c>true</c> the action will be enabled.</param>
		/// <param name="isChecked">if set to <c>true</c> the action will be checked.</param>
		/// <param name="tag">The tag to attach.</param>
		public ActionItem(string name, string displayText, ActionHandler handler, bool isEnabled, bool isChecked, object tag)
		{
			// Every item starts with its own empty sub-action list, so SubActionItems is never
			// null for items built through this constructor. The protected parameterless
			// constructor leaves it null.
			m_subActionItems = new ActionItemCollection();
			m_name = name;
			m_displayText = displayText;
			m_handler = handler;
			m_enabled = isEnabled;
			m_checked = isChecked;
			m_tag = tag;
		}
		#endregion


		#region Properties

		

		/// <summary>
		/// Items added to this list through ActionItemCollection.Add get that list as their Parent.
		/// Items set through the indexer or Insert do not.
		/// </summary>
		public ActionItemCollection SubActionItems
		{
			get { return m_subActionItems; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public string DisplayText
		{
			get { return m_displayText; }
		}

		public string ToolTip
		{
			get { return m_toolTip; }
			set { m_toolTip = value; }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		/// <summary>
		/// Only the stored value changes. No event is raised and menu items already rendered keep
		/// the state they were built with.
		/// </summary>
		public bool Checked
		{
			get { return m_checked; }
			set 
			{ 
				if (m_checked != value)
				{
					m_checked = value; 
				}
			}
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		/// <summary>
		/// Renderers read this to decide whether to recurse into sub-items. It throws if the
		/// sub-action list was never created.
		/// </summary>
		public bool HasActionItems
		{
			get { return m_subActionItems.Count > 0; }
		}

		#endregion // Properties

		#region Methods


		/// <summary>
		/// Executes <see cref="m_handler"/> NOT AS A COMMAND. 
		/// 
		/// For pure menu UI tree use only. And perhaps for debugging purpose.
		/// </summary>
		public void Execute()
		{
			// Calls the handler directly on the calling thread, bypassing the command queue. A
			// null handler throws NullReferenceException here.
			m_handler(this);
		}

		/// <summary>
		/// Set only by ActionItemCollection.Add. It is not cleared when the item is removed and not
		/// set by Insert or the indexer.
		/// </summary>
		internal ActionItemCollection Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

		#endregion // Methods
	}
}
