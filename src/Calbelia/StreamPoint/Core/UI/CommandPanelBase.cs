/*
 * Base control for the command panels, holding the Can* flags, the five events with their raise
 * methods, and an accept-button reference. The base constructor loads this type's resource values
 * first, then each derived constructor applies its own resources over them, so the derived values
 * win. Subclasses wire button clicks to the virtual raise methods and override the Can* setters to
 * mirror flags onto buttons, while here the setters only store the flag.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace Calbelia.StreamPoint.Core.UI
{
    public class CommandPanelBase : UserControl, ICommandPanel
    {
        // Fields ===================================================================
        private bool m_canGoPrevious;
        /// <summary>
        /// These flags start false and change only through the property setters below. Nothing in
        /// this class ties them to a control.
        /// </summary>
        private bool m_canGoNext;
        private bool m_canCancel;
        private bool m_canHelp;

        private Button m_acceptbutton; // the button receiving and "Accept" action
        private System.ComponentModel.Container components = null;
        // Code ===================================================================

        // Constructor ============================================================
        public CommandPanelBase()
        {
            InitializeComponent();
            // This style lets BackColor take a color with alpha below 255, which WinForms
            // otherwise rejects with an ArgumentException.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        // Protected Methods =====================================================
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each GetObject result is unboxed by a cast, so a missing resource entry for a
        /// value-typed property such as AutoScroll or Enabled makes that cast throw.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof (CommandPanelBase));
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScroll = ((bool) (resources.GetObject("$this.AutoScroll")));
            AutoScrollMargin = ((Size) (resources.GetObject("$this.AutoScrollMargin")));
            AutoScrollMinSize = ((Size) (resources.GetObject("$this.AutoScrollMinSize")));
            BackgroundImage = ((Image) (resources.GetObject("$this.BackgroundImage")));
            Enabled = ((bool) (resources.GetObject("$this.Enabled")));
            Font = ((Font) (resources.GetObject("$this.Font")));
            ImeMode = ((ImeMode) (resources.GetObject("$this.ImeMode")));
            Location = ((Point) (resources.GetObject("$this.Location")));
            Name = "CommandPanelBase";
            RightToLeft = ((RightToLeft) (resources.GetObject("$this.RightToLeft")));
            Size = ((Size) (resources.GetObject("$this.Size")));
        }

        #region ICommandPanel Members

        public virtual bool CanGoPrevious
        {
            get { return m_canGoPrevious; }
            set { m_canGoPrevious = value; }
        }

        public virtual bool CanGoNext
        {
            get { return m_canGoNext; }
            set { m_canGoNext = value; }
        }

        public virtual bool CanCancel
        {
            get { return m_canCancel; }
            set { m_canCancel = value; }
        }

        public virtual bool CanHelp
        {
            get { return m_canHelp; }
            set { m_canHelp = value; }
        }

        public event System.EventHandler OnOk;

        protected virtual void RaiseOnOk(object sender, EventArgs args)
        {
            // With no subscribers the event field is null and the call is skipped, and each raise
            // method below follows the same pattern.
            if (OnOk != null)
                OnOk(sender, args);
        }

        public event System.EventHandler OnPrevious;

        protected virtual void RaiseOnPrevious(object sender, EventArgs args)
        {
            if (OnPrevious != null)
                OnPrevious(sender, args);
        }

        public event System.EventHandler OnCancel;

        protected virtual void RaiseOnCancel(object sender, EventArgs args)
        {
            if (OnCancel != null)
                OnCancel(sender, args);
        }

        public event System.EventHandler OnNext;

        protected virtual void RaiseOnNext(object sender, EventArgs args)
        {
            if (OnNext != null)
                OnNext(sender, args);
        }

        public event System.EventHandler OnHelp;

        protected virtual void RaiseOnHelp(object sender, EventArgs args)
        {
            if (OnHelp != null)
                OnHelp(sender, args);
        }

        public Button AcceptButton
        {
            // This only stores the reference, and nothing in this class reads it.
            get { return m_acceptbutton; }
            set { m_acceptbutton = value; }
        }

        #endregion
    }
}
