/*
 * NUnit fixture driving a command manager loaded with ten TestableCommands keyed "0" to "9". Each
 * command's Execute takes about a second and reports its begin and end through delegates. The
 * handlers append "b{id};" and "e{id};" to a shared trace under m_traceLock, because the test
 * thread reads the trace while commands may be appending to it. The end handler also counts
 * finished commands and, when shutdown is requested, calls ShutDown once the configured number has
 * ended. Both tests are ignored: each calls GetDirectCommand for every id, then waits and compares
 * the trace with the order of a one-at-a-time run.
 */
using System;
using NUnit.Framework;
using Calbelia.Testing ;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Base
{
    [TestFixture]
    public class CommandManagerTest
    {
        #region Service members

        private ICommandManager m_commandManager ;

        /// <summary>
        /// Begin and end events in the order they arrive, always read and written under
        /// m_traceLock.
        /// </summary>
        private string			m_trace ;
        private readonly object	m_traceLock = new object() ;
        /// <summary>
        /// Number of commands that have ended; reset to 0 in SetUp after AddCommands.
        /// </summary>
        private int				m_nbCommandsExecuted ;
        /// <summary>
        /// When true, OnCommandEndExecution calls ShutDown once m_nbCommandsExecuted reaches
        /// m_nbCommandsToExecuteBeforeShutDown.
        /// </summary>
        private bool			m_shutDownCommandManager ;
        private int				m_nbCommandsToExecuteBeforeShutDown ;

        #endregion

        #region Setup and TearDown

        [TestFixtureSetUp]
        public void TestFixtureSetUp() 
        {
	        Log.ErrorFeedback = false;
        }

        [SetUp]
        public void SetUp() 
        {
	        // Prepare Test variables
	        m_shutDownCommandManager = false ;
	        // Five commands before shutdown, which is why the shutdown test expects a trace ending
	        // in "e4;".
	        m_nbCommandsToExecuteBeforeShutDown = 5 ;
	        m_trace = string.Empty ;

	        // Prepare testing object (i.e. SUT)
	        m_commandManager = new CommandManager();
	        // Registers ten commands, with ids "0" to "9", each running for 1000 ms.
	        AddCommands(10);

	        // Prepare reset state
	        m_nbCommandsExecuted = 0 ;
        }

        [TearDown]
        public void TearDown() 
        {
        }

        #endregion

        #region test methods

        [Test, Ignore("GetDirectCommand only looks a command up; nothing here queues the commands")]
        public void ExecuteAllCommands()
        {
	        int idCommand = 0;
	        for(idCommand=0;
		        idCommand<m_commandManager.DirectCommands.Length;
		        idCommand++)
	        {
		        // The returned command is discarded.
		        m_commandManager.GetDirectCommand( idCommand.ToString() );
	        }

	        // Wait until command 9 has begun; it then runs about a second more before ending
	        int waitStart = Environment.TickCount;
	        string trace;
	        // Copies the trace under the lock so that each check reads a complete string.
	        lock (m_traceLock) { trace = m_trace; }
	        // Polls every 10 ms until command 9 has begun or 20000 ms have passed; the int
	        // subtraction of TickCount values stays correct even if TickCount wraps.
	        while (!trace.EndsWith("b9;", StringComparison.Ordinal) &&
		        Environment.TickCount - waitStart < 20000)
	        {
		        System.Threading.Thread.Sleep(10);
		        lock (m_traceLock) { trace = m_trace; }
	        }

	        // Each command ends before the next one begins, and command 9 has begun but not yet
	        // ended when the wait stops.
	        Assert.AreEqual(trace, "b0;e0;b1;e1;b2;e2;b3;e3;b4;e4;b5;e5;b6;e6;b7;e7;b8;e8;b9;");
        }

        [Test, Ignore("GetDirectCommand only looks a command up; nothing here queues the commands")]
        public void ExecuteAllCommandsThenShutDownAfterFiveCommands()
        {
	        // Makes the end handler call ShutDown once five commands have ended, the count set in
	        // SetUp.
	        m_shutDownCommandManager = true;
	        int idCommand = 0;
	        for(idCommand=0;
		        idCommand<m_commandManager.DirectCommands.Length;
		        idCommand++)
	        {
		        m_commandManager.GetDirectCommand( idCommand.ToString() );

	        }

	        // A bit of waiting before checking result
	        System.Threading.Thread.Sleep(10000);

	        // Commands 0 to 4 take about 5 s in total, so after 10 s the trace should stop at
	        // "e4;" with no "b5;".
	        Assert.AreEqual(m_trace, "b0;e0;b1;e1;b2;e2;b3;e3;b4;e4;");
        }

        #endregion

        #region private methods
        private void AddCommands(int nbCommandsToAdd)
        {
	        for(int idCommand=0; idCommand<nbCommandsToAdd; idCommand++)
	        {
		        // Each command runs for 1000 ms, so ten commands in sequence take about 10 s.
		        TestableCommand testableCommand = new TestableCommand( idCommand.ToString (), 1000 ) ;
		        m_commandManager.Add ( idCommand.ToString (), testableCommand ) ;

		        // The compound assignment reads the delegate property, combines this handler with
		        // it, and stores the result back through the setter.
		        testableCommand.CommandBeginExecution += new CommandBeginExecution(this.OnCommandBeginExecution);
		        testableCommand.CommandEndExecution += new CommandEndExecution(this.OnCommandEndExecution);
	        }
        }

        private void OnCommandBeginExecution( string ID )
        {
	        lock (m_traceLock) { m_trace += String.Format( "b{0};", ID ); }
        }

        private void OnCommandEndExecution( string ID )
        {
	        lock (m_traceLock) { m_trace += String.Format( "e{0};", ID ); }

	        // Counted after the trace append, so when ShutDown is called from inside the fifth
	        // command's end notification, "e4;" is already recorded.
	        m_nbCommandsExecuted++ ;

	        if(m_shutDownCommandManager == true && 
		        m_nbCommandsToExecuteBeforeShutDown == m_nbCommandsExecuted )
	        {
		        m_commandManager.ShutDown() ;
	        }
        }

        private int NbCommandsToExecuteBeforeShutDown
        {
            set { m_nbCommandsToExecuteBeforeShutDown = value ; }
            get { return m_nbCommandsToExecuteBeforeShutDown ; }
        }

        #endregion

        /// <summary>
        /// Both delegates receive the command id, which the handlers write into the trace.
        /// </summary>
        public delegate void CommandBeginExecution( string ID);
        public delegate void CommandEndExecution( string ID);

        /// <summary>
        /// Testable command
        /// </summary>
        public class TestableCommand : CommandBase, IDirectCommand
        {
	        /// <summary>
	        /// runningDuration is in milliseconds and is compared with differences of
	        /// Environment.TickCount in Execute.
	        /// </summary>
	        public TestableCommand( string id, int runningDuration) : 
                base(false)
	        {
		        id_ = id ;
		        this.runningDuration_ = runningDuration;
	        }

	        public override string Id 
	        {
		        get { return id_ ; }
	        }

	        #region Events handling
	        /// <summary>
	        /// Null means no subscriber, and raising the event is then skipped.
	        /// </summary>
	        public CommandBeginExecution CommandBeginExecution
	        {
                get { return commandBeginExecution_; }
                set { commandBeginExecution_ = value; }
	        }

	        public CommandEndExecution CommandEndExecution
	        {
                get { return commandEndExecution_; }
                set { commandEndExecution_ = value; }
	        }

	        #endregion

	        public override string ToString()
	        {
		        return id_ ;
	        }

	        public override void Execute() 
	        {
		        // Begin is raised before the timed wait and end after it, so each command adds b
		        // then e for its id.
		        RaiseCommandBeginExecution( Id );

                // Sleeps in 100 ms steps until at least runningDuration ms have passed; for 1000
                // that is about ten sleeps, a little over a second.
                for (int tickCountStart = Environment.TickCount, tickCount = tickCountStart; 
                    tickCount - tickCountStart < runningDuration_; 
                    tickCount = Environment.TickCount)
                {
			        System.Threading.Thread.Sleep(100);
		        }

		        RaiseCommandEndExecution( Id );
	        }


	        #region Protected methods : event raising

	        /// <summary>
	        /// Raises the commands related Begin Executing CLR event.
	        /// </summary>
	        /// <returns>Nothing.</returns>
	        private void RaiseCommandBeginExecution(string ID)
	        {
		        // call delegates
                if (CommandBeginExecution != null)
                    CommandBeginExecution(ID);
	        }

	        /// <summary>
	        /// Raises the commands related End Executing CLR event.
	        /// </summary>
	        /// <returns>Nothing.</returns>
	        private void RaiseCommandEndExecution(string ID)
	        {
		        // call delegates
		        if (CommandEndExecution != null)
			        CommandEndExecution(ID);
	        }
	        #endregion

            private int runningDuration_;
	        private CommandBeginExecution commandBeginExecution_ ;
	        private CommandEndExecution commandEndExecution_ ;
            private string id_;
        }
    }
}
