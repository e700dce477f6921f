/*
 * Looks for an optional test assembly beside the executable and, when it is present at
 * construction, loads it and offers a single diagnostics action. The first BasePluggable subclass
 * found in that assembly is created on the first notify or execute call, receives the component
 * instance and is cached. Each notify and execute method forwards to it and does nothing when no
 * pluggable can be obtained. Disposing sends the closed notification to the pluggable if one was
 * created.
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

  internal sealed class ComponentTestAssemblyDetector : Disposable {
    [NonSerialized]
    private static Log Log = new Log();

    private const string ComponentTestingAssemblyName = "ComponentTesting.dll";

    private Assembly m_componentTestAssembly;
    private BasePluggable m_componentTestPluggable;
    private ActionItemCollection m_actions;

    public ComponentTestAssemblyDetector() {
      // When the file is missing at construction, Actions stays null and no assembly is loaded.
      if (this.AssemblyDetected) {
        m_actions = new ActionItemCollection();

        ActionItem item = new ActionItem("ExecuteValidationTests", "Run Diagnostics", new ActionHandler(ExecuteValidationTests), true);
        m_actions.Add(item);

        m_componentTestAssembly = Assembly.LoadFile(this.ComponentTestingApplicationPath);
      }
    }

    protected override void Dispose(bool disposing) {
      Log.Info(String.Format("{0}.Dispose({1})", GetType().FullName, disposing));

      if (disposing) {
        if (m_componentTestPluggable != null) {
          m_componentTestPluggable.OnClosed();
        }
      }
    }

    public bool AssemblyDetected {
      get {
        // Checks the disk on every access, so the result can differ from what the constructor saw.
        return File.Exists(this.ComponentTestingApplicationPath);
      }
    }

    public ActionItemCollection Actions {
      get {
        return m_actions;
      }
    }

    /// <summary>
    /// The action handler passes its ActionItem to the pluggable's execute method.
    /// </summary>
    public void ExecuteValidationTests(ActionItem actionItem) {
      if (this.GetComponentTestPluggable() != null) {
        m_componentTestPluggable.OnExecute(actionItem);
      }
    }
    
    public void NotifyOpening() {
      if (this.GetComponentTestPluggable() != null) {
        m_componentTestPluggable.OnOpening();
      }
    }

    public void NotifyOpened() {
      if (this.GetComponentTestPluggable() != null) {
        m_componentTestPluggable.OnOpened();
      }
    }

    public void NotifyClosing() {
      if (this.GetComponentTestPluggable() != null) {
        m_componentTestPluggable.OnClosing();
      }
    }

    public void NotifyClosed() {
      if (this.GetComponentTestPluggable() != null) {
        m_componentTestPluggable.OnClosed();
      }
    }

    public void NotifyExecute(object[] args) {
      if (this.GetComponentTestPluggable() != null) {
        m_componentTestPluggable.OnExecute(args);
      }
    }
    
    private Component StreamPoint {
      get {
        return Component.Instance;
      }
    }

    private String ComponentTestingApplicationPath {
      get {
        String exeAppDir = Path.GetDirectoryName(Application.ExecutablePath);
        return exeAppDir + "\\" + ComponentTestingAssemblyName;
      }
    }

    private BasePluggable GetComponentTestPluggable() {
      if (m_componentTestPluggable != null) return m_componentTestPluggable;
      
      if (!this.AssemblyDetected) return null;
      // Covers a file that appeared after construction: the assembly was never loaded, so no
      // pluggable is made.
      if (m_componentTestAssembly == null) return null;

      Type[] componentTestTypes = m_componentTestAssembly.GetTypes();
      // Takes the first match in GetTypes order. If none matches, the field stays null and the
      // search repeats on the next call.
      foreach (Type t in componentTestTypes) {
        if (t.IsSubclassOf(typeof(BasePluggable))) {
          m_componentTestPluggable = Activator.CreateInstance(t, new object[] { this.StreamPoint }) as BasePluggable;
          break;
        }
      }
      return m_componentTestPluggable;
    }
  }
}
