/*
 * Runs one reflected test method on its fixture and records the outcome in a per-test Log. When
 * the test is Functional, it also wraps the method in the fixture's set-up and tear-down methods.
 * TestManager builds one instance per test method, and all tests of a fixture instance share that
 * fixture and its RunTestCount. RunTestCount cycles from 0 to TestCount - 1, so fixture set-up
 * runs before the first test of a cycle and fixture tear-down runs after the last. Name, Type,
 * Description and the results are read from the stored attribute, method and log.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.ComponentTesting
{
    /// <summary>
    /// Summary description for ComponentTest.
    /// </summary>
    public class ComponentTest
    {
        private FixtureBase m_fixture;
        private MethodInfo m_testMethodInfo;

        private MethodInfo m_fixtureSetUpMethodInfo;

        private MethodInfo m_fixtureTearDownMethodInfo;

        private MethodInfo m_setUpMethodInfo;

        private MethodInfo m_tearDownMethodInfo;

        private TestAttribute m_testAttribute;

        private Log m_log;

        /// <summary>
        /// Constructor() 
        /// </summary>
        private ComponentTest()
        {
        }

        public ComponentTest(FixtureBase fixture,
                             MethodInfo testMethodInfo, 
                             MethodInfo fixtureSetUpMethodInfo, 
                             MethodInfo fixtureTearDownMethodInfo,
                             MethodInfo setUpMethodInfo, 
                             MethodInfo tearDownMethodInfo, 
                             TestAttribute testAttribute,
                             Log log
                             )
        {
            m_fixture = fixture;
            m_testMethodInfo = testMethodInfo;
            m_fixtureSetUpMethodInfo = fixtureSetUpMethodInfo;
            m_fixtureTearDownMethodInfo = fixtureTearDownMethodInfo;
            m_setUpMethodInfo = setUpMethodInfo;
            m_tearDownMethodInfo = tearDownMethodInfo;
            m_testAttribute = testAttribute;
            m_log = log;
        }

        /// <summary>
        /// Joins the fixture type name and the method name, for example
        /// "StreamPointEngine.SystemConfig". TestManager uses it as the Hashtable key, and Add
        /// throws if two tests share it.
        /// </summary>
        public string Name { get { return m_fixture.GetType().Name + "." + m_testMethodInfo.Name; }}
        public TestType Type { get { return m_testAttribute.Type; }}

        public string Description { get { return m_testAttribute.Description; }}

        public string Result { get { return m_log.ToString(); }}

        public XmlVarNode XmlResult { get { return m_log.Xml; }}

        public void Execute()
        {
            // Clears the log so it holds only this run, then lends it to the fixture so the test
            // method writes into it. The outer finally takes it back.
            m_log.Clear();
    
            m_fixture.Log = m_log;
            try
            {
                // The inner try/finally makes tear-down run even when set-up or the test throws.
                // The outer catch then records whatever escapes, tear-down failures included.
                try
                {
                // 
                // Initialization
                //
                if (Type == TestType.Functional)
                {
                    // With TestCount 3, RunTestCount reads 0, 1 and 2 over three Execute calls.
                    // Fixture set-up runs on the first of these calls and fixture tear-down on the
                    // third.
                    if (m_fixtureSetUpMethodInfo != null && m_fixture.RunTestCount == 0)
                        m_fixtureSetUpMethodInfo.Invoke(m_fixture, null);
                    if(m_setUpMethodInfo != null)
                        m_setUpMethodInfo.Invoke(m_fixture, null);
                }

                //
                // Run the test method
                //
                m_testMethodInfo.Invoke(m_fixture, null);
                }
                finally
                {
                //
                // Uninitialize
                //
                if (Type == TestType.Functional)
                {
                    if(m_tearDownMethodInfo != null)
                        m_tearDownMethodInfo.Invoke(m_fixture, null);

                    if (m_fixtureTearDownMethodInfo != null && m_fixture.RunTestCount == m_fixture.TestCount - 1)
                        m_fixtureTearDownMethodInfo.Invoke(m_fixture, null);
                }
                }
            }
            catch (Exception exc)
            {
                // MethodInfo.Invoke wraps a thrown exception in TargetInvocationException, so the
                // inner message is appended to carry the test's own text.
                m_log.Result("Component Test'" + m_testMethodInfo.Name + "'", "CRASHED", Log.Test.Failed, exc.Message + (exc.InnerException == null ? "" : exc.InnerException.Message));
            }
            finally
            {
                m_fixture.Log = null;
                // Advanced in every case, a crash included, so the set-up/tear-down cycle stays in
                // step. With TestCount 3, a count of 2 wraps back to 0.
                m_fixture.RunTestCount = (m_fixture.RunTestCount + 1) % m_fixture.TestCount;
            }
         }
    }
}
