/*
 * Uses the same detection as the diagnostics assembly, for a monitor assembly beside the
 * executable. When that file exists at construction, the assembly is loaded and one menu action is
 * offered, whose handler calls ShowMonitorForm with an empty string. The first BasePluggable
 * subclass in the assembly is created on the first ShowMonitorForm call, and later calls reuse
 * that instance. Dispose sends the closed notification to the pluggable and clears the action
 * list.
 */
namespace Calbelia.StreamPoint.Engine.Pluggable {
  using System;
  using System.IO;
  using System.Windows.Forms;
  using System.Reflection;
  using Calbelia.Diagnostics.Log;

  using Calbelia.StreamPoint.Core;
  using Calbelia.StreamPoint.Base;
  using Calbelia.StreamPoint.Base.Actions;

  public class MonitorAssemblyDetector : Disposable {
    [NonSerialized]
    private static Log Log = new Log();
    
    /// <summary>
    /// name from the component being the monitor
    /// </summary>
    private const string MonitorAssemblyName = "Main.Monitor.dll";

    private Assembly m_monitorAssembly;
    private BasePluggable m_monitorPluggable;
    private ActionItemCollection m_actions;

    /// <summary>
    /// Constructor
    /// </summary>
    public MonitorAssemblyDetector() {
      // Without the file, Actions stays null and nothing is loaded.
      if (this.AssemblyDetected) {
        m_actions = new ActionItemCollection();

        ActionItem item = new ActionItem("ShowMonitorForm", Resources.MonitorMenuText, new ActionHandler(ShowMonitorForm), true);
        m_actions.Add(item);

        // Load assembly only if file exists
        m_monitorAssembly = Assembly.LoadFile(this.MonitorApplicationPath);
      }
    }

    protected override void Dispose(bool disposing) {
      Log.Info(String.Format("{0}.Dispose({1})", GetType().FullName, disposing));

      if (disposing) {
        // clean up managed resources
        if (m_monitorPluggable != null) {
          m_monitorPluggable.OnClosed();
        }
        
        if (m_actions != null) {
          m_actions.Clear();
        }
      }
    }

    public ActionItemCollection Actions {
      get {
        return m_actions;
      }
    }

    public bool AssemblyDetected {
      get {
        return File.Exists(this.MonitorApplicationPath);
      }
    }

    /// <summary>
    /// Creates the pluggable on first use and sends it the keystrokes. Each later call only
    /// forwards the keystrokes to the cached instance.
    /// </summary>
    public void ShowMonitorForm(string keyStrokes) {
      if (m_monitorPluggable == null) {
        if (this.AssemblyDetected) {
          Type[] monitorTypes = m_monitorAssembly.GetTypes();
          foreach (Type t in monitorTypes) {
            if (t.IsSubclassOf(typeof(BasePluggable))) {
              m_monitorPluggable = Activator.CreateInstance(t, new object[] { this.StreamPoint }) as BasePluggable;
              // The new instance receives the same keystrokes, so the first call behaves like any
              // later one.
              m_monitorPluggable.OnExecute(keyStrokes);
              break;
            }
          }
        }
      }
      else {
        m_monitorPluggable.OnExecute(keyStrokes);
      }
    }
    
    private Component StreamPoint {
      get {
        return Component.Instance;
      }
    }

    private String MonitorApplicationPath {
      get {
        String exeAppDir = Path.GetDirectoryName(Application.ExecutablePath);
        return exeAppDir + "\\" + MonitorAssemblyName;
      }
    }

    /// <summary>
    /// Matches the ActionHandler signature for the menu action, which supplies no keystrokes, so an
    /// empty string is passed on.
    /// </summary>
    private void ShowMonitorForm(ActionItem actionItem) {
      ShowMonitorForm(String.Empty);
    }
  }
}
