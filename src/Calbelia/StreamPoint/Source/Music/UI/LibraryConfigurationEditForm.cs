/*
 * Hosts a LibraryContentSetupView in a fixed-border dialog without minimize or maximize boxes,
 * kept out of the taskbar and titled with the music application's name, and gives the view an
 * OK/Cancel command panel. The view is told OnEnter when the form loads, OnLeave on OK and OnAbort
 * on Cancel. Each of these steps runs inside a try block that logs and swallows exceptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

using Calbelia.StreamPoint.Core.UI;

namespace Calbelia.StreamPoint.Source.Music.UI
{
  internal class LibraryConfigurationEditForm : Form
  {
    private LibraryContentSetupView m_view;

    private Log m_log;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

		public LibraryConfigurationEditForm()
		{
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LibraryConfigurationEditForm));
      // 
      // LibraryConfigurationEditForm
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximizeBox = false;
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimizeBox = false;
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "LibraryConfigurationEditForm";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.ShowInTaskbar = false;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
    }
    #endregion

    /// <summary>
    /// The view is positioned at (8, 8) and added to the form, and the title is set before the view
    /// is initialized. Only after that is the command panel handed to the view and its Ok and
    /// Cancel events wired to this form.
    /// </summary>
    public LibraryConfigurationEditForm
      (
      IMusicApplication musicApplication, 
      LibraryContentSetupView view
      )
      : this()
    {
      m_log = new Log();

      m_view = view;
      m_view.Location = new System.Drawing.Point( 8, 8 );

      Controls.Add( m_view );

      Text = musicApplication.Name;

      m_view.Initialize( musicApplication );

      OkCancelCommandPanel commandPanel = new OkCancelCommandPanel();

      m_view.SetCommandPanel( commandPanel );
      
      commandPanel.OnCancel += new EventHandler( OnCancel );
      commandPanel.OnOk += new EventHandler( OnOk );
    }

    protected override void OnLoad(EventArgs e)
    {
      try
      {
        base.OnLoad( e );
        m_view.OnEnter();
      }
      catch( Exception ex )
      {
        m_log.Error( ex );
      }
    }

    private void OnCancel( object sender, EventArgs e )
    {
      try
      {
        m_view.OnAbort();

        DialogResult = DialogResult.Cancel;
        Close();
      }
      catch( Exception ex )
      {
        m_log.Error( ex );
      }
    }

    private void OnOk( object sender, EventArgs e )
    {
      try
      {
        // If OnLeave throws, the exception is logged and the dialog stays open with no result set,
        // because DialogResult and Close are skipped. OnCancel behaves the same way when OnAbort
        // throws.
        m_view.OnLeave();

        DialogResult = DialogResult.OK;
        Close();
      }
      catch( Exception ex )
      {
        m_log.Error( ex );
      }
    }
  }
}
