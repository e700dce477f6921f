/*
 * Carries an integer key and runs named commands against itself through a command manager passed
 * in at call time, logging each command id first.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using System;

    using Calbelia.Diagnostics.Log;

    using Calbelia.StreamPoint.Base;

    #endregion Using directives
 
    public class MusicHandle:IMusicHandle
    {
        #region Construction

        public MusicHandle(int key)
        {
            m_key = key;
        }

        #endregion Construction

        #region Object overrides

        public override string ToString()
        {
            return string.Format("[{0}: Key={1}]",
                                 GetType().Name,
                                 Key);
        }

        #endregion Object overrides

        #region IKeyedHandle Interface

        public void Process(string commandId, params object[] parameters)
        {
            Log.Info(string.Format("MusicHandle.Process({0})", commandId));

            // Expects parameters[0] to be the command manager and parameters[1] a boxed int; fewer
            // than two parameters throws, and a non-int second value fails the unboxing cast.
            ICommandManager commandManager = parameters[0] as ICommandManager;
            int             key            = (int) parameters[1];

            IDirectCommand command = commandManager.GetDirectCommand(commandId);
            // The key handed to the command is parameters[1], not this handle's Key.
            command.Execute(this, key);
        }

        //-----------------------------------------------------------------

        public int Key
        {
            get { return m_key; }
            // Settable, so the key can change after construction.
            set { m_key = value; }
        }

        #endregion IKeyedHandle Interface

        #region Private Members

        private int m_key;

        [NonSerialized]
        private static Log Log = new Log();

        #endregion Private Members
    }
}
