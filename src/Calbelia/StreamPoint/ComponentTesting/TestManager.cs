/*
 * Finds test fixtures by reflection over the executing assembly, registers one ComponentTest per
 * test method, and runs those of a chosen type. The constructor builds a plan document for each of
 * Functional, Validation and Interface through TestPlan. Each test's Log is built on a Test node
 * of its plan, and tests from every plan share one Hashtable keyed by ComponentTest.Name. Execute
 * runs the matching tests, optionally driving a progress or results form, then posts system info
 * and that type's plan document to the DataRepository web service. Dispose drops both collections,
 * so nothing may be called after it.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Source;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Engine;

namespace Calbelia.StreamPoint.ComponentTesting
{
	/// <summary>
	/// Summary description for TestManager.
	/// </summary>
    public class TestManager : Disposable
    {
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Holds the registered tests of every type, keyed by fixture.method name. Hashtable.Add
        /// throws if two tests share a key.
        /// </summary>
        private Hashtable m_componentTests;

        /// <summary>
        /// None runs without any form; ProgressBar and TestResults choose which form Execute shows
        /// (Colors and ColorsTable are the names the monitor gives them).
        /// </summary>
        public enum Visualization {None, ProgressBar, TestResults, Colors = ProgressBar, ColorsTable = TestResults};


        private SortedList m_testPlans; // the validation and performance tests results
        private XmlVarDocument m_xmlFunctionalTestResults;
        private XmlVarDocument m_xmlValidationTestResults;

        /// <summary>
        /// Constructor() 
        /// </summary>
        public TestManager(IStreamPoint streamPoint)
        {
            m_componentTests = new Hashtable();

            // build a document containing all validation tests
            m_testPlans = new System.Collections.SortedList();
            // Each TestPlan call creates fresh fixture instances. A fixture class with tests of
            // several types therefore gets a separate instance, with its own RunTestCount, for
            // each type.
            m_testPlans.Add(TestType.Functional, TestPlan(TestType.Functional, streamPoint));
            m_testPlans.Add(TestType.Validation, TestPlan(TestType.Validation, streamPoint));

            // The Interface plan document is kept as well, and its tests can be run through Execute.
            m_testPlans.Add(TestType.Interface, TestPlan(TestType.Interface, streamPoint));

            m_xmlFunctionalTestResults = m_xmlFunctionalTestResults;
            m_xmlValidationTestResults = m_xmlValidationTestResults;
        }

        protected override void  Dispose(bool disposing)
        {
            Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));
            // After disposal, ComponentTests returns null and Execute would fail on it.
            if(disposing)
            {
                m_componentTests.Clear();
                m_componentTests = null;

                m_testPlans.Clear();
                m_testPlans = null;
            }
        }

        private XmlVarDocument TestPlan (TestType testType, IStreamPoint streamPoint)
        {
            // The root element is named after the enum value, for example <Validation/>. Its
            // TestResults node holds one Fixture node for each fixture that has tests of this
            // type.
            XmlVarDocument xmlDoc = new XmlVarDocument (null, "<" + testType + "/>");

            XmlVarNode domResult = xmlDoc.CreateNode("TestResults");

            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                // Skips abstract types and types marked Ignore, the attribute being looked up with
                // inheritance.
                if (!type.IsAbstract)
                {
                    object [] attributes = type.GetCustomAttributes(typeof(IgnoreAttribute), true);
                    if(attributes.Length > 0)
                    {
                        continue;
                    }

                    FixtureBase fixture = null;

                    // Branch order decides the fixture. A StreamPointMediaRemoteFixture subclass
                    // matches first and gets no instance, so it registers no tests even if it also
                    // derives from StreamPointFixture.
                    if (type.IsSubclassOf(typeof(StreamPointMediaRemoteFixture)))
                    {
                    }
                    else if (type.IsSubclassOf(typeof(StreamPointMusicFixture)))
                    {
                        // for each music source ...
                        foreach (ISource source in streamPoint.Sources)
                        {
                            // look for the music source component
                            if (source.GetType() == typeof(Calbelia.StreamPoint.Source.Music.Engine.Component))
                            {
                                // instanciate the fixture
                                fixture = (StreamPointMusicFixture) Activator.CreateInstance(type);
                                ((StreamPointMusicFixture)fixture).Initialize(streamPoint, (Calbelia.StreamPoint.Source.Music.Engine.Component)source);
                            }
                        }
                    }
                    else if (type.IsSubclassOf(typeof(StreamPointFixture)))
                    {
                        // instanciate the fixture
                        fixture = (StreamPointFixture) Activator.CreateInstance(type);
                        ((StreamPointFixture)fixture).Initialize(streamPoint);
                    }

                    // fixture stays null when no branch created an instance, for example when no
                    // source is exactly a Music Engine Component. With several such sources, each
                    // one makes a new instance and only the last is kept.
                    if (fixture != null)
                    {
                        XmlVarNode fixtureXmlNode = null;

                        string name;

                        MethodInfo fixtureSetUpMethodInfo = null;
                        MethodInfo fixtureTearDownMethodInfo = null;
                        MethodInfo setUpMethodInfo = null;
                        MethodInfo tearDownMethodInfo = null;
                        
                        // Count the number of tests callable in this fixture and get SetUp and TearDown methods
                        int totalTestCount = 0;
                        // In this first pass, the last public instance method carrying each set-up
                        // or tear-down attribute wins. Every TestAttribute method is counted,
                        // whatever its type or Ignore mark, to give the TestCount that
                        // ComponentTest cycles RunTestCount over.
                        foreach(MethodInfo methodInfo in fixture.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                        {
                            // find the fixture SetUp method
                            attributes = methodInfo.GetCustomAttributes(typeof(TestFixtureSetUpAttribute), false);
                            if (attributes.Length > 0)
                            {
                                fixtureSetUpMethodInfo = methodInfo;
                            }

                            // find the fixture TearDown method
                            attributes = methodInfo.GetCustomAttributes(typeof(TestFixtureTearDownAttribute), false);
                            if (attributes.Length > 0)
                            {
                                fixtureTearDownMethodInfo = methodInfo;
                            }

                            // find the SetUp method
                            attributes = methodInfo.GetCustomAttributes(typeof(SetUpAttribute), false);
                            if (attributes.Length > 0)
                            {
                                setUpMethodInfo = methodInfo;
                            }

                            // find the TearDown method
                            attributes = methodInfo.GetCustomAttributes(typeof(TearDownAttribute), false);
                            if (attributes.Length > 0)
                            {
                                tearDownMethodInfo = methodInfo;
                            }

                            // find the tests
                            attributes = methodInfo.GetCustomAttributes(typeof(TestAttribute), false);
                            if (attributes.Length > 0)
                            {
                                totalTestCount ++;
                            }
                        }

                        int testCount = 0;
                        // The second pass registers only methods whose first TestAttribute matches
                        // testType and that carry no Ignore attribute.
                        foreach(MethodInfo methodInfo in fixture.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                        {
                            attributes = methodInfo.GetCustomAttributes(typeof(TestAttribute), false);
                            if (attributes.Length == 0)
                            {
                                continue;
                            }

                            TestAttribute testAttribute = attributes[0] as TestAttribute;
                            if (testAttribute.Type != testType)
                            {
                                continue;
                            }

                            attributes = methodInfo.GetCustomAttributes(typeof(IgnoreAttribute), true);
                            if(attributes.Length > 0)
                            {
                                continue;
                            }

                            // The Fixture node is created on the first matching test, so a fixture
                            // without tests of this type leaves no empty node in the plan.
                            if (fixtureXmlNode == null)
                            {
                                fixtureXmlNode = domResult.CreateNode ("Fixture");
                                fixtureXmlNode.SetAttribute("name", fixture.GetType().Name);
                            }

                            XmlVarNode testXmlNode = fixtureXmlNode.CreateNode("Test");
                            testXmlNode.SetAttribute("name", methodInfo.Name);

                            // Every ComponentTest of this instance shares the fixture object and
                            // the MethodInfos found in the first pass. Its Log is built on the new
                            // Test node.
                            ComponentTest componentTest = new ComponentTest(fixture, methodInfo, fixtureSetUpMethodInfo, fixtureTearDownMethodInfo, setUpMethodInfo, tearDownMethodInfo, testAttribute, new Log(testXmlNode));
                            name = fixture.GetType().Name + "." + methodInfo.Name;
                            m_componentTests.Add(componentTest.Name, componentTest);
                            testCount ++;
                        }

                        // Assigned once per fixture instance after registration. A fixture that
                        // registered no test of this type still gets the count, but it has no
                        // ComponentTest to use it.
                        fixture.TestCount = totalTestCount;
                    }
                }
            }
            return xmlDoc;
        }

        public Hashtable ComponentTests
        {
            get { return m_componentTests;}
        }

        /// <summary>
        /// Execute test plan. 
        /// </summary>
        public void Execute(TestType testType, Visualization visualization)
        {
            FormProgress    formProgress = null;
            FormResults     formResults   = null;
            // Any value other than ProgressBar or TestResults shows no form.
            switch(visualization)
            {
                case Visualization.ProgressBar:
                    formProgress  = new FormProgress();
                    formProgress.Show();
                    // The maximum counts every registered test of all types, plus one. Value rises
                    // only for tests of testType.
                    formProgress.Maximum = ComponentTests.Count + 1;
                break;
                case Visualization.TestResults:
                    formResults  = new FormResults();
                    formResults.Show();
                break;
            }                

            // Hashtable enumeration order is unspecified, so tests run in no fixed order. Fixture
            // set-up and tear-down follow how many tests of a fixture have run, not their
            // position.
            foreach (ComponentTest componentTest in ComponentTests.Values)
            {
                // just run the corresponding test
                if (componentTest.Type == testType)
                {
                    componentTest.Execute();
                    if (formProgress != null)
                    {
                        formProgress.Value ++;
                        formProgress.Refresh();
                    }

                    if (formResults != null)
                    {
                        // Each test appends its own section to the results form as it finishes.
                        formResults.ShowResult(componentTest.XmlResult);
                    }
                }
            }

            // Send the Xml result message to the Web Service
            SystemInfo systemInfo = new SystemInfo();
            // fullVersion joins the assembly version and the configuration with '-'. userInfo
            // reads like "pc(user@domain)", built from the machine, user and domain names.
            string fullVersion  = (string)systemInfo.Version + "-" + (string)systemInfo.Configuration;
            string userInfo = (string)systemInfo.MachineName + "(" + (string)systemInfo.UserName + "@" + (string)systemInfo.Domain + ")";
            Calbelia.StreamPoint.ComponentTesting.WSDevCenterServer.DataRepository log = new Calbelia.StreamPoint.ComponentTesting.WSDevCenterServer.DataRepository();
            // The service gets two calls: one with the system info XML under the label
            // "SystemInfo", then the run's plan document labelled with the test type name.
            log.ComponentTest ("StreamPoint", fullVersion, "SystemInfo", userInfo, systemInfo.InnerXml);
            // Requires the test type to have a stored plan; Functional, Validation and Interface
            // have one.
            log.ComponentTest ("StreamPoint", fullVersion, testType.ToString(), userInfo, ((XmlVarDocument)m_testPlans[testType] ).InnerXml);

            // Only the progress form is closed here. The results form stays open for the user.
            if (formProgress != null)
                formProgress.Close();

        }
    }  
}
