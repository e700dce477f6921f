/*
 * NUnit fixture checking a string-keyed command collection: the precondition tests expect specific
 * exceptions for an empty key, a null command, a duplicate key and removal of an absent key. The
 * state tests build on each other: TwoItems runs OneItem, the removal and clearing tests run
 * TwoItems, and the clearing test reuses Empty as its check. SetUp creates a fresh collection and
 * two commands before every test, so chained calls share one collection only within that test.
 * AssertForeach enumerates the collection and compares the ids it yields, in order, with an
 * expected string.
 */
using System;
using NUnit.Framework;
using Calbelia.Testing;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Base
{
    [TestFixture]
    public class CommandCollectionTest
    {
        #region Service members

        /// <summary>
        /// Recreated in every SetUp, so when one test calls another (TwoItems calls OneItem) both
        /// work on the same collection.
        /// </summary>
        private ICommandCollection m_commandCollection ;
        private IDirectCommand	   m_command1 ;
        private IDirectCommand	   m_command2 ;

        #endregion

        #region Setup and TearDown

        [TestFixtureSetUp]
        public void TestFixtureSetUp() 
        {
	        // Set once for the whole fixture, before any test runs.
	        Log.ErrorFeedback = false;
        }

        [SetUp]
        public void SetUp() 
        {
	        // Prepare testing object (i.e. SUT)
            m_commandCollection = new CommandCollection() ;

            // Master command for testing
            m_command1 = new TestableCommand("Command1") ;
            m_command2 = new TestableCommand("Command2") ;
        }

        [TearDown]
        public void TearDown() 
        {
        }

        #endregion

        #region preconditions
        [Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void  Contains_precondition_IdRange()
        {
            // An empty id counts as out of range, and the test passes only if
            // ArgumentOutOfRangeException escapes Contains.
            m_commandCollection.Contains("") ;
        }

        [Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void  Add_precondition_IdRange()
        {
            m_commandCollection.Add("", m_command1) ;
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void  Add_precondition_Null()
        {
            // The key is valid, so only the null command can cause the ArgumentNullException.
            m_commandCollection.Add("key",null) ;
        }

        [Test, ExpectedException(typeof(ExistingItemException))]
        public void  Add_precondition_Duplicated()
        {
            m_commandCollection.Add("key", m_command1) ;
            // The second command is a different object, so the repeated key alone must cause
            // ExistingItemException.
            m_commandCollection.Add("key", m_command2) ;
        }

        [Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void  Remove_precondition_IdRange()
        {
            m_commandCollection.Remove("") ;
        }

        [Test, ExpectedException(typeof(InexistentItemException))]
        public void  Remove_precondition_Inexistent()
        {
            // The collection is empty here, so "key" was never added.
            m_commandCollection.Remove("key") ;
        }

        #endregion

        #region test methods

        [Test]
        public void  Empty()
        {
	        // Test reset state
	        Assert.AreEqual( 0, m_commandCollection.Count ) ;
            Assert.IsFalse( m_commandCollection.Contains("key1") ) ;
            Assert.IsFalse( m_commandCollection.Contains("key2") ) ;

            // An empty expected trace means enumeration yields no command at all.
            AssertForeach( "" );
        }

        [Test]
        public void  OneItem()
        {
            // Perform the test
            m_commandCollection.Add( "key1", m_command1 );

            // Test
            Assert.AreEqual( 1, m_commandCollection.Count );
            Assert.IsNotNull( m_commandCollection["key1"] );
            Assert.IsTrue( m_commandCollection.Contains("key1") );
            Assert.IsFalse( m_commandCollection.Contains("key2") );

            // "Command1;" is the id given to TestableCommand, not the key "key1", because ToString
            // returns that id.
            AssertForeach( "Command1;" );
        }

        [Test]
        public void  TwoItems()
        {
            // Runs OneItem's add and assertions first, so key1 is already present before key2 is
            // added.
            OneItem();
        
            // Perform the test
            m_commandCollection.Add( "key2", m_command2 ); 
        
            // Test
            Assert.AreEqual( 2, m_commandCollection.Count );
            Assert.IsNotNull( m_commandCollection["key2"] );
            Assert.IsTrue( m_commandCollection.Contains("key1") );
            Assert.IsTrue( m_commandCollection.Contains("key2") );

            // The trace also fixes enumeration order: Command1 then Command2, the order of
            // insertion.
            AssertForeach( "Command1;Command2;" );
        }


        [Test]
        public void  TwoItems_OneRemoved()
        {
            TwoItems();

            // Perform the test
            m_commandCollection.Remove( "key1" ); 
        
            // Test
            Assert.AreEqual( 1, m_commandCollection.Count );
            Assert.IsNotNull( m_commandCollection["key2"] );
            Assert.IsFalse( m_commandCollection.Contains("key1") );
            Assert.IsTrue( m_commandCollection.Contains("key2") );

            // After key1 is removed, enumeration yields only Command2.
            AssertForeach( "Command2;" );
        }

        [Test]
        public void  TwoItems_ClearedToEmpty()
        {
            // After Clear, Empty's assertions require a count of 0, neither key found, and an
            // empty enumeration.
            TwoItems();
            
            // Perform the test
            m_commandCollection.Clear() ;
		
		    // Test
            Empty();
        }

        [Test]
        public void CopyTo()
        {
            // Prepare testing object (i.e. SUT)
            ICommand[] commands = new ICommand[m_commandCollection.Count];

            // Count is 0 on the fresh collection, so this copies into a zero-length array starting
            // at index 0.
            m_commandCollection.CopyTo(commands, 0);

            Assert.AreEqual(commands.Length, m_commandCollection.Count);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Appends "id;" for each command in enumeration order, so one string comparison checks
        /// both the contents and their order.
        /// </summary>
        private void AssertForeach( string expectedTrace )
        {
	        string trace = string.Empty;
    	
	        foreach(ICommand command in m_commandCollection)
	        {
		        // Format calls the command's ToString, which TestableCommand implements to return
		        // its id.
		        trace += string.Format( "{0};", command );
	        }
        
	        Assert.AreEqual( expectedTrace, trace );
        }

        #endregion

        /// <summary>
        /// Testable command
        /// </summary>
        public class TestableCommand : CommandBase, IDirectCommand
        {
	        /// <summary>
	        /// Both Id and ToString return this id, which is what the enumeration trace records.
	        /// </summary>
	        public TestableCommand( string id) :
                base(false)
	        {
		        id_ = id ;
	        }

	        public override string Id 
	        {
		        get { return id_ ; }
	        }

	        public override string ToString()
	        {
		        return id_ ;
	        }

	        /// <summary>
	        /// Does nothing, because the collection tests never run commands.
	        /// </summary>
	        public override void Execute() {}

	        private string id_ ;
        }
    }
}
