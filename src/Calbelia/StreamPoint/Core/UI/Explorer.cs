/*
 * Shows a vertical list of items inside a panel, with one child control per entry in Items,
 * stacked ItemHeight pixels apart and as wide as the panel. Changes to the item collection and
 * resizes both go through CalculateSize, which reuses, creates or disposes child controls so the
 * panel matches the collection. Appearance setters go through UpdateControls instead. A click on a
 * child comes back through OnItemSelection, which updates the collection's selection and raises
 * ItemSelected; a hover change clears hovering on every other child. ExplorerDesigner keeps the
 * items in step with the design surface when an item or the control itself is deleted.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
	/// <summary>
	/// Explorer control emulation
	/// </summary>
	[Designer(typeof(ExplorerDesigner))]
	public class Explorer : UserControl
	{
		private Container					components	= null;
		/// <summary>
		/// Hosts the item controls; CalculateSize treats panel child i as the control for item i.
		/// </summary>
		public System.Windows.Forms.Panel m_panel;
		internal System.Collections.ArrayList Icons		= new System.Collections.ArrayList();
		private System.Windows.Forms.ImageList m_imageList;

		private bool								m_hooverSelection					= false;
		private int									m_itemHeight						= 20;
		private System.Drawing.Color				m_highlightColor					= SystemColors.Highlight;
		private System.Drawing.Color				m_hooverColor						= SystemColors.HotTrack;
		private System.Drawing.Color				m_boorderColor						= SystemColors.WindowFrame;
		/// <summary>
		/// Owns the items and the current selection; it calls back into CalculateSize whenever
		/// items are added or removed.
		/// </summary>
		private ExplorerItemCollection				m_explorerItemCollection			= null;
		private System.Windows.Forms.BorderStyle	m_borderStyle						= System.Windows.Forms.BorderStyle.Fixed3D;
		private const int							PADDING								= 1;

		public Explorer()
		{
			// CalculateSize reads m_panel, which exists only once InitializeComponent has run, so
			// no item can be added before that call.
			m_explorerItemCollection = new ExplorerItemCollection(this);

			InitializeComponent();

			// Double buffering, with all painting done in WM_PAINT, avoids flicker; ResizeRedraw
			// repaints the whole border when the size changes.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Explorer));
			this.m_panel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// m_panel
			// 
			this.m_panel.AccessibleDescription = resources.GetString("m_panel.AccessibleDescription");
			this.m_panel.AccessibleName = resources.GetString("m_panel.AccessibleName");
			this.m_panel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_panel.Anchor")));
			this.m_panel.AutoScroll = ((bool)(resources.GetObject("m_panel.AutoScroll")));
			this.m_panel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_panel.AutoScrollMargin")));
			this.m_panel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_panel.AutoScrollMinSize")));
			this.m_panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panel.BackgroundImage")));
			this.m_panel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_panel.Dock")));
			this.m_panel.Enabled = ((bool)(resources.GetObject("m_panel.Enabled")));
			this.m_panel.Font = ((System.Drawing.Font)(resources.GetObject("m_panel.Font")));
			this.m_panel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_panel.ImeMode")));
			this.m_panel.Location = ((System.Drawing.Point)(resources.GetObject("m_panel.Location")));
			this.m_panel.Name = "m_panel";
			this.m_panel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_panel.RightToLeft")));
			this.m_panel.Size = ((System.Drawing.Size)(resources.GetObject("m_panel.Size")));
			this.m_panel.TabIndex = ((int)(resources.GetObject("m_panel.TabIndex")));
			this.m_panel.Text = resources.GetString("m_panel.Text");
			this.m_panel.Visible = ((bool)(resources.GetObject("m_panel.Visible")));
			// 
			// Explorer
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_panel);
			this.DockPadding.All = 2;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Explorer";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		#region PublicProperties
		public System.Windows.Forms.ImageList ImageList
		{ 
			get	{	return ( m_imageList ); }
			set	
			{	
				// Only a real change reaches UpdateControls, so assigning the same list again does
				// not make every item control reapply its properties.
				if ( m_imageList != value)
				{
					m_imageList = value;
					UpdateControls();
				}
			} 
		}
		
		public bool HooverSelection
		{
			get	{	return	m_hooverSelection; }
			set	
			{	
				if ( m_hooverSelection != value)
				{
					m_hooverSelection = value;
					UpdateControls();
				}
			} 
		}


		/// <summary>
		/// A height change needs a relayout rather than a property refresh, because each child's
		/// bounds depend on it.
		/// </summary>
		[ DefaultValue(20) ]
		public int ItemHeight
		{
			get { return m_itemHeight; }
			set	
			{ 
				if ( m_itemHeight != value )
				{
					m_itemHeight = value;
					CalculateSize();
				}
			}
		}

				
		public System.Drawing.Color HighlightColor
		{
			get	{	return	m_highlightColor; }
			set	
			{	
				if ( m_highlightColor != value)
				{
					m_highlightColor = value;
					UpdateControls();
				}
			} 
		}

		public System.Drawing.Color HooverColor
		{
			get	{	return	m_hooverColor; }
			set	
			{	
				if ( m_hooverColor != value)
				{
					m_hooverColor = value;
					UpdateControls();
				}
			} 
		}


		public System.Drawing.Color BoorderColor
		{
			get	{	return	m_boorderColor; }
			set	
			{	
				if ( m_boorderColor != value)
				{
					m_boorderColor = value;
					UpdateControls();
					// The border is drawn by this control's own OnPaint, so it must be invalidated
					// too; UpdateControls only touches the child controls.
					Invalidate();
				}
			} 
		}


		/// <summary>
		/// Content serialization makes the designer write out each item inside the collection;
		/// there is no setter, so the collection object itself is never replaced.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),Browsable(true) ]
		public ExplorerItemCollection Items
		{
			get { return m_explorerItemCollection; }
		}

		public System.Windows.Forms.BorderStyle BorderStyle
		{
			get	{	return m_borderStyle; }
			set	
			{ 
				if ( m_borderStyle != value )
				{
					m_borderStyle = value;
					// Only the border changes, so a repaint is enough and the children are not
					// refreshed.
					Invalidate();
				}
			}
		}
		#endregion


		#region Events
		/// <summary>
		/// Raised with the newly selected ExplorerItem as sender, not with this control.
		/// </summary>
		public event EventHandler ItemSelected;
		#endregion

		#region Methods overriding
		protected override void OnPaint(PaintEventArgs e)
		{							
			base.OnPaint(e);

			System.Drawing.Rectangle rectangle = ClientRectangle;

			// BorderStyle.None matches neither branch and draws no border.
			if ( m_borderStyle == BorderStyle.FixedSingle )
				ControlPaint.DrawBorder(e.Graphics, rectangle, BoorderColor, ButtonBorderStyle.Solid);
			else if ( m_borderStyle == BorderStyle.Fixed3D )
				ControlPaint.DrawBorder3D(e.Graphics, rectangle, Border3DStyle.SunkenOuter);
		}
		#endregion

		#region Internal methods
		internal void CalculateSize()
		{
			// Every slot is the panel's client width by ItemHeight: with a height of 20 and three
			// items, the bounds start at Y 0, 20 and 40.
			System.Drawing.Size size = new Size(m_panel.ClientSize.Width, m_itemHeight);
			System.Drawing.Point location = new Point(0,0);

			for ( int index = 0; index < m_explorerItemCollection.Count; index++ )
			{
				ExplorerItem		explorerItem		= m_explorerItemCollection[index];
				explorerItem.parent = this;

				ExplorerItemControl control		= null;
				// Existing children are reused by position and given the item at that index, so
				// only a longer collection creates new controls and hooks their events.
				if ( index >= m_panel.Controls.Count )
				{
					control = new ExplorerItemControl(explorerItem);
					control.ItemSelected += new EventHandler(OnItemSelection);
					control.hooverSelectionChanged += new EventHandler(OnHooverSelectionChanged);
					control.Bounds = new Rectangle(location,size);
					m_panel.Controls.Add(control);
				}
				else
				{
					// This cast assumes every panel child is an ExplorerItemControl.
					control = m_panel.Controls[index] as ExplorerItemControl;
					control.Bounds = new Rectangle(location,size);
					control.SetExplorerItem(explorerItem);
				}


				location.Y += m_itemHeight;
			}

			// Surplus controls are always taken from index Count, because each removal shifts the
			// rest down: five controls for three items removes the control at index 3 twice.
			// Handlers are unhooked before Dispose so the removed control no longer calls back.
			while ( m_panel.Controls.Count > m_explorerItemCollection.Count)
			{
				System.Windows.Forms.Control control = m_panel.Controls[m_explorerItemCollection.Count];
				m_panel.Controls.Remove(control);
				(control as ExplorerItemControl).ItemSelected -= new EventHandler(OnItemSelection);
				(control as ExplorerItemControl).hooverSelectionChanged -= new EventHandler(OnHooverSelectionChanged);
				control.Dispose();
		}
		}


		internal void UpdateControls()
		{
			// Only existing child controls are refreshed; an item with no control yet gets one
			// from CalculateSize.
			foreach ( ExplorerItemControl control in m_panel.Controls )
			{
				control.InitializeProperties();
			}
		}

		#endregion

		#region Event Overrides
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Relayout keeps item widths equal to the panel's new client width.
			CalculateSize();
		}
		#endregion

		#region Private events
		private void OnItemSelection(object sender, EventArgs e)
		{
			// The sender's item becomes the collection's selection, which also clears Selected on
			// the previous item.
			m_explorerItemCollection.SetSelectedItem((sender as ExplorerItemControl).m_explorerItem);

			if ( ItemSelected != null )
				ItemSelected(m_explorerItemCollection.SelectedItem, EventArgs.Empty);
		}

		private void OnHooverSelectionChanged(object sender, EventArgs e)
		{	
			// Leaves only the sender marked as hovering.
			foreach ( ExplorerItemControl control in this.m_panel.Controls )
			{
				if ( control != sender )
				{
					control.Hoovering = false;
				}	
			}
		}

		#endregion
	}


	/// <summary>
	/// AssociatedComponents ties the items to the control, and OnComponentRemoving keeps Items and
	/// the design surface in step when an item or the control is deleted.
	/// </summary>
	internal class ExplorerDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		private Explorer m_explorer = null;

		public override void Initialize(IComponent component)
		{
			base.Initialize (component);

			m_explorer = (Explorer)component;

			ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
			IComponentChangeService componentChangeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			// The same handler is removed again in Dispose.
			componentChangeService.ComponentRemoving += new ComponentEventHandler(OnComponentRemoving);
		}

		private void OnComponentRemoving(object sender, ComponentEventArgs e)
		{
			IComponentChangeService				componentChangeService	= (IComponentChangeService)GetService(typeof(IComponentChangeService));
			ExplorerItem				explorerItem;
			IDesignerHost						designerHost			= (IDesignerHost) GetService(typeof(IDesignerHost));

			if ( e.Component is ExplorerItem )
			{	
				explorerItem = (ExplorerItem)e.Component;
				if ( m_explorer.Items.Contains(explorerItem) )
				{
					// Wrapping the removal in changing and changed notifications tells the
					// designer that the Explorer's Items were modified.
					componentChangeService.OnComponentChanging(m_explorer, null);
					m_explorer.Items.Remove(explorerItem);
					componentChangeService.OnComponentChanged(m_explorer,null, null, null);
				}
			}
			else if ( e.Component == m_explorer )
			{
				// Walks backwards because each Remove shortens the list; each item is also
				// destroyed, so it leaves the design surface together with its control.
				for ( int index = m_explorer.Items.Count-1; index >= 0; index-- )
				{
					explorerItem = m_explorer.Items[index];
					componentChangeService.OnComponentChanging(m_explorer, null);
					m_explorer.Items.Remove(explorerItem);
					designerHost.DestroyComponent(explorerItem);
					componentChangeService.OnComponentChanged(m_explorer,null, null, null);
				}
			}			
		}

		protected override void Dispose( bool disposing )
		{
			ISelectionService selectionService = (ISelectionService) GetService(typeof(ISelectionService));
			IComponentChangeService componentChangeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			componentChangeService.ComponentRemoving -= new ComponentEventHandler(OnComponentRemoving);	
			
			base.Dispose (disposing);
		}


		public override System.Collections.ICollection AssociatedComponents
		{
			get { return m_explorer.Items; }
		}
	}
}
