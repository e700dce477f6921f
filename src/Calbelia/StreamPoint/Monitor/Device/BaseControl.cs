using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor.Device
{
    /// <summary>
    /// Base for device panels; UpdateUi redraws from current state, RequestRefresh asks the owner
    /// to trigger a redraw.
    /// </summary>
    public class BaseControl : UserControl
    {
        public event EventHandler OnRequestRefresh;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public BaseControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // BaseControl
            // 
            this.Name = "BaseControl";
            this.Size = new System.Drawing.Size(512, 150);
        }
        #endregion

        /// <summary>
        /// Does nothing here; derived panels override it to refresh their controls.
        /// </summary>
        public virtual void UpdateUi()
        {
        }

        protected void RequestRefresh()
        {
            // With no subscriber the request is dropped silently. EventArgs is passed as null, so
            // handlers must not read it.
            if (OnRequestRefresh != null)
            {
                OnRequestRefresh(this, null);
            }
        }       
    }
}
