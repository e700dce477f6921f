/*
 * Builds, shows and tears down three dialogs: the setup wizard, the hardware setup wizard and the
 * settings dialog. Each dialog's views come from factory types loaded out of assembly files named
 * in the shared configuration. Each dialog has a loading flag that makes a second request return
 * or skip while the first is still running. The wizards set their flags with an atomic
 * compare-and-swap, and the settings dialog uses a plain check. When a dialog closes with OK, the
 * main, per-source and media remote configurations are saved. The dialog is then disposed and its
 * field and flag cleared, so the next request builds a new one.
 */
namespace Calbelia.StreamPoint.Engine {
  using System;
  using System.Threading;
  using System.Windows.Forms;
  using System.Collections;
  using System.IO;
  using System.Reflection;
  using Calbelia.StreamPoint.Core;
  using Calbelia.StreamPoint.Core.UI;
  using Calbelia.Diagnostics.Log;
  using Calbelia.StreamPoint.Base;
  using Calbelia.StreamPoint.Base.UI;

  internal class DialogsCoordinator : Disposable {
    [NonSerialized]
    private static Log Log = new Log();

    private SetupDialog m_setupDialog;
    private SetupDialog m_hardwareSetupDialog;
    private SettingsDialog m_settingsDialog;

    /// <summary>
    /// Loading flags: 0 means idle, and 1 means a show call for that dialog is in progress.
    /// </summary>
    private int m_setupDialogIsLoading = 0;
    private int m_hardwareSetupDialogIsLoading = 0;
    private int m_settingsDialogIsLoading = 0;

    public DialogsCoordinator() {}

    protected override void Dispose(bool disposing) {
      Log.Info(String.Format("{0}.Dispose({1})", GetType().FullName, disposing));

      if (disposing) {
        if (m_setupDialog != null) {
          m_setupDialog.Dispose();
          m_setupDialog = null;
        }
        if (m_settingsDialog != null) {
          m_settingsDialog.Dispose();
          m_settingsDialog = null;
        }
      }
    }

    public void Initialize() {
    }

    public void ShowSetupWizard() {
      // CompareExchange writes 1 only when the flag holds 0 and returns the old value, so a result
      // of 1 means another call already holds the flag and this request is dropped.
      if (Interlocked.CompareExchange(ref m_setupDialogIsLoading, 1, 0) == 1) return; // ignore

      try {
        if (m_setupDialog == null) {
          SetupViewController controller = new SetupViewController();
          CreateViews(controller, StreamPointConfiguration.SetupWizardViews.Values);

          m_setupDialog = new SetupDialog(controller);
          m_setupDialog.Closed += new EventHandler(OnSetupDialogClosed);
        }

        try {
          if (!m_setupDialog.Visible) {
            // ShowDialog blocks until the wizard closes and OnSetupDialogClosed runs before it
            // returns. The flag therefore stays at 1 for the whole modal session, and
            // m_setupDialog is already null when the finally block runs.
            m_setupDialog.ShowDialog();
          }
        }
        finally {
          m_setupDialogIsLoading = 0;
        }

      }
      catch (Exception e) {
        // Covers failures in view or dialog creation, which happen before the inner try and would
        // otherwise leave the flag stuck at 1.
        m_setupDialogIsLoading = 0;
        Log.Error(e);
      }
    }

    public void ShowHardwareSetupWizard() {
      if (Interlocked.CompareExchange(ref m_hardwareSetupDialogIsLoading, 1, 0) == 1) return; // ignore

      try {
        if (m_hardwareSetupDialog == null) {
          SetupViewController controller = new SetupViewController();
          CreateViews(controller, StreamPointConfiguration.HardwareSetupWizardViews.Values);

          m_hardwareSetupDialog = new SetupDialog(controller);
          m_hardwareSetupDialog.Closed += new EventHandler(OnHardwareSetupDialogClosed);
        }
        
        try {
          if (!m_hardwareSetupDialog.Visible) {
            // Show is modeless and returns at once, so the flag is cleared right away. A later
            // call while the wizard is open finds it visible and does nothing.
            m_hardwareSetupDialog.Show();
          }
        }
        finally {
          m_hardwareSetupDialogIsLoading = 0;
        }
      }
      catch (Exception e) {
        m_hardwareSetupDialogIsLoading = 0;
        Log.Error(e);
      }
    }

    public void ShowSettingsDialog(int itemIndex) {

      try {
        // A dialog is built only when none exists. The flag keeps a re-entrant call during
        // construction from building a second one.
        if (m_settingsDialog == null && m_settingsDialogIsLoading == 0) {
          m_settingsDialogIsLoading = 1;

          try {
            ViewControllerBase controller = new SettingsViewController();
            CreateViews(controller, StreamPointConfiguration.SettingsDialogs.Values);

            m_settingsDialog = new SettingsDialog(controller);
            m_settingsDialog.Closed += new EventHandler(OnSetingsDialogClosed);
            m_settingsDialog.Show();
          }
          finally {
            m_settingsDialogIsLoading = 0;
          }
        }

        // Runs for both a newly shown dialog and one that was already open.
        if (m_settingsDialog != null && m_settingsDialogIsLoading == 0) {
          m_settingsDialog.Activate();
          // Setting TopMost on and then off brings the window in front of others without keeping
          // it always on top.
          m_settingsDialog.TopMost = true;
          m_settingsDialog.TopMost = false;

          // lazy load items on dialog
          m_settingsDialog.SelectItem(itemIndex);

          m_settingsDialog.Focus();
        }
      }
      catch (Exception e) {
        Log.Error(e);
      }
    }

    private Calbelia.StreamPoint.Engine.Component StreamPoint {
      get {
        return Component.Instance;
      }
    }

    private StreamPointConfiguration StreamPointConfiguration {
      get {
        // The result is null when the component's configuration is not a StreamPointConfiguration.
        return StreamPoint.Configuration as StreamPointConfiguration;
      }
    }

    /// <summary>
    /// Saves the main configuration, then every source's configuration, then the media remote
    /// configuration only when one exists.
    /// </summary>
    private void SaveXmlConfigurations() {
      StreamPoint.Configuration.Save();

      foreach (Calbelia.StreamPoint.Source.Core.ISource source in StreamPoint.Sources) {
        source.Configuration.Save();
      }

      if (StreamPoint.MediaRemoteConfiguration != null) {
        StreamPoint.MediaRemoteConfiguration.Save();
      }
    }

    /// <summary>
    /// Loads each distinct assembly file once per call. The first detail naming a file keeps the
    /// new factory in its Tag and is stored under that file name, and later details with the same
    /// file reuse that factory. For example, two details from A.dll and one from B.dll give two
    /// loads, two factories and three views.
    /// </summary>
    private void CreateViews(ViewControllerBase controller, ICollection dialogDetails) {
      Hashtable factories = new Hashtable();
      // Assembly files are resolved relative to the executable's directory.
      String path = Path.GetDirectoryName(Application.ExecutablePath) + @"\";

      foreach (DialogDetail dialogDetail in dialogDetails) {
        ViewFactory factory;

        if (!factories.ContainsKey(dialogDetail.AssemblyFile)) {
          // load the Dialog assembly and class
          Assembly assembly = Assembly.LoadFile(path + dialogDetail.AssemblyFile);
          Type type = assembly.GetType(dialogDetail.FactoryTypeName);

          // Each factory type must have a constructor that takes the component instance.
          factory = Activator.CreateInstance(type, new object[] { this.StreamPoint }) as ViewFactory;

          dialogDetail.Tag = factory;
          factories.Add(dialogDetail.AssemblyFile, dialogDetail);
        }
        else {
          factory = (factories[dialogDetail.AssemblyFile] as DialogDetail).Tag as ViewFactory;
        }

        // create the view itself
        ViewBase view = factory.Make(dialogDetail.DialogId);
        view.DialogInfo = dialogDetail;              
        // Each view is attached to the controller at the position given by the detail's Order
        // value.
        controller.Attach(view, dialogDetail.Order);
      }
    }

    /// <summary>
    /// The three close handlers follow the same order: save only on OK, then dispose, clear the
    /// field and reset the flag so the next request creates a fresh dialog.
    /// </summary>
    private void OnSetupDialogClosed(object sender, EventArgs e) {
      // check if should save
      if (m_setupDialog.DialogResult == DialogResult.OK) {
        this.SaveXmlConfigurations();
      }
      m_setupDialog.Dispose();
      m_setupDialog = null;
      m_setupDialogIsLoading = 0;
    }

    private void OnHardwareSetupDialogClosed(object sender, EventArgs e) {
      // check if should save
      if (m_hardwareSetupDialog.DialogResult == DialogResult.OK) {
        this.SaveXmlConfigurations();
      }
      m_hardwareSetupDialog.Dispose();
      m_hardwareSetupDialog = null;
      m_hardwareSetupDialogIsLoading = 0;
    }

    private void OnSetingsDialogClosed(object sender, EventArgs e) {
      // check if should save
      if (m_settingsDialog.DialogResult == DialogResult.OK) {
        this.SaveXmlConfigurations();
      }
      m_settingsDialog.Dispose();
      m_settingsDialog = null;
      m_settingsDialogIsLoading = 0;
    }

  }
}
