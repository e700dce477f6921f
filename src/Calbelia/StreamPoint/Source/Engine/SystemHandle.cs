/*
 * A named handle that runs a system command on itself: Process expects an ICommandManager as the
 * first parameter, fetches the direct command registered for the given id, and executes it with
 * this handle as the argument.
 */
using Calbelia.Diagnostics.Log;
using System;

namespace Calbelia.StreamPoint.Source.Engine
{
    public class SystemHandle : ISystemHandle
    {
        [NonSerialized]
        private static Log Log = new Log();

        private string m_name;

        public SystemHandle(string name)
        {
            m_name = name;
        }

        public override string ToString()
        {
            return string.Format("[{0}: Name={1}]", GetType().Name, Name);
        }

        public void Process(string commandId, params object[] parameters)
        {
            Log.Info(string.Format("SystemHandle.Process({0})", commandId));
            // An empty parameter list throws IndexOutOfRangeException; a first parameter of
            // another type makes commandManager null.
            Calbelia.StreamPoint.Base.ICommandManager commandManager = parameters[0] as Calbelia.StreamPoint.Base.ICommandManager;
            Calbelia.StreamPoint.Base.IDirectCommand systemCommand = commandManager.GetDirectCommand(commandId);
            ((Calbelia.StreamPoint.Base.ICommand)systemCommand).Execute(this);
        }

        public string Name
        {
            get { return m_name; }
        }
    }
}
