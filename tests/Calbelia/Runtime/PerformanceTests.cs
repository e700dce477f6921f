/*
 * Times pairs of alternatives with a TestRunner and logs the results: Activator.CreateInstance
 * against new, a hand-written null object against NullObject.ForType, calls on each kind of null
 * object, and a cast against the as operator. Each public test registers two procedures, runs them
 * and logs the result text. Each procedure repeats its work a fixed number of times. Class is the
 * hand-written null object and returns the same defaults as the dynamic one.
 */
using System;

using NUnit.Framework;
using Calbelia.Testing;

namespace Calbelia.Runtime
{
  [Category("Performance")]
  [TestFixture]
  public class PerformanceTests
  {
    /// <summary>
    /// Each pair of procedures has its own loop count, so timings are comparable only within one
    /// test.
    /// </summary>
    private const int MaxCreationCount = 1000000;
    private const int MaxNullObjectCreationCount = 10000000;
    private const int MaxNullObjectUsageCount = 100000;
    private const int MaxCastVersusAsCount = 100000000;

    private IInterface manualNullObject_;
    private IInterface dynamicNullObject_;
    private TestRunner m_testRunner;

    [SetUp]
    public virtual void SetUp()
    {
      // A fresh runner for each test means it holds only the two cases that test adds.
      m_testRunner = new TestRunner(2, 2, false);
      manualNullObject_ = new Class();
      // Recursive, so interface and class results are null objects and not null, matching what the
      // manual one is compared against.
      dynamicNullObject_ = NullObject.ForType(typeof(IInterface), true) as IInterface;
    }

    [TearDown]
    public virtual void TearDown() {}

    [Test]
    public virtual void ReflexionCost()
    {
      m_testRunner.AddTestCase(new TestProcDelegate(ActivatorCreation), "ActivatorCreation");
      m_testRunner.AddTestCase(new TestProcDelegate(NewCreation), "NewCreation");
      TestResults results = m_testRunner.RunTests();
      Functions.LogMessage(results.ToString(false));
    }

    private void ActivatorCreation(int i)
    {
      for (int count = 0; count < MaxCreationCount; count++)
      {
        // The single string argument makes reflection choose the Class(string) constructor on
        // every pass, while NewCreation uses the parameterless one.
        Type type = typeof(Class);
        object[] args = new object[1];
        args[0] = "any";
        Activator.CreateInstance(type, args);
      }
    }

    private void NewCreation(int i)
    {
      for (int count = 0; count < MaxCreationCount; count++)
      {
        new Class();
      }
    }

    [Test]
    public virtual void NullObjectCreation()
    {
      m_testRunner.AddTestCase(new TestProcDelegate(ManualNullObjectCreation), "ManualNullObjectCreation");
      m_testRunner.AddTestCase(new TestProcDelegate(DynamicNullObjectCreation), "DynamicNullObjectCreation");
      TestResults results = m_testRunner.RunTests();
      Functions.LogMessage(results.ToString(false));
    }

    private void DynamicNullObjectCreation(int i)
    {
      for (int count = 0; count < MaxNullObjectCreationCount; count++)
      {
        // Calls ForType on every pass, so the cost of building through NullObject is what gets
        // timed.
        NullObject.ForType(typeof(IInterface), true);
      }
    }

    private void ManualNullObjectCreation(int i)
    {
      for (int count = 0; count < MaxNullObjectCreationCount; count++)
      {
        new Class();
      }
    }

    [Test]
    public virtual void NullObjectUsage()
    {
      m_testRunner.AddTestCase(new TestProcDelegate(DynamicNullObjectUsage), "DynamicNullObjectUsage");
      m_testRunner.AddTestCase(new TestProcDelegate(ManualNullObjectUsage), "ManualNullObjectUsage");
      TestResults results = m_testRunner.RunTests();
      Functions.LogMessage(results.ToString(false));
    }

    private void DynamicNullObjectUsage(int i)
    {
      // Created once outside the loop, so only the member calls are timed.
      Class aClass = new Class();
      for (int count = 0; count < MaxNullObjectUsageCount; count++)
      {
        dynamicNullObject_.VoidMethod();
        dynamicNullObject_.InterfaceMethod();
        dynamicNullObject_.EnumMethod();
        dynamicNullObject_.ValueTypeMethod();
        dynamicNullObject_.CustomValueTypeMethod();
        // The property is stored in a local because a bare property read is not a valid statement.
        int property = dynamicNullObject_.Property;
        dynamicNullObject_.SimpleTypeMethod();
        dynamicNullObject_.ClassMethod();
        dynamicNullObject_.ParameterFullMethod(dynamicNullObject_, AnEnum.E1, DateTime.MinValue, 10, aClass);
      }
    }

    private void ManualNullObjectUsage(int i)
    {
      Class aClass = new Class();
      for (int count = 0; count < MaxNullObjectUsageCount; count++)
      {
        manualNullObject_.VoidMethod();
        manualNullObject_.InterfaceMethod();
        manualNullObject_.EnumMethod();
        manualNullObject_.ValueTypeMethod();
        manualNullObject_.CustomValueTypeMethod();
        int property = manualNullObject_.Property;
        manualNullObject_.SimpleTypeMethod();
        manualNullObject_.ClassMethod();
        manualNullObject_.ParameterFullMethod(manualNullObject_, AnEnum.E1, DateTime.MinValue, 10, aClass);
      }
    }

    [Test]
    public virtual void CastVersusAs()
    {
      m_testRunner.AddTestCase(new TestProcDelegate(Cast), "Cast");
      m_testRunner.AddTestCase(new TestProcDelegate(As), "As");
      TestResults results = m_testRunner.RunTests();
      Functions.LogMessage(results.ToString(false));
    }

    private void Cast(int i)
    {
      // The null object is built once before the loop, so only the conversion is repeated:
      // 100,000,000 times here.
      object nullObject = NullObject.ForType(typeof(IInterface), false);
      for (int count = 0; count < MaxCastVersusAsCount; count++)
      {
        IInterface anInterface = (IInterface)nullObject;
      }
    }

    private void As(int i)
    {
      object nullObject = NullObject.ForType(typeof(IInterface), false);
      for (int count = 0; count < MaxCastVersusAsCount; count++)
      {
        IInterface anInterface = nullObject as IInterface;
      }
    }
  }

  /// <summary>
  /// Hand-written null object: every member returns the default that NullObjectTest expects from
  /// the dynamic one, such as null, E1, new DateTime(), a default struct, 0 and false.
  /// </summary>
  public sealed class Class : MarshalByRefObject, IInterface
  {
    public Class() {}
    /// <summary>
    /// Needed by ActivatorCreation, which passes one string argument. The name is ignored.
    /// </summary>
    public Class(string name) {}
    public void VoidMethod() {}
    public IInterface InterfaceMethod() { return null; }
    public AnEnum EnumMethod() { return AnEnum.E1; }
    public DateTime ValueTypeMethod() { return new DateTime(); }
    public ACustomValueType CustomValueTypeMethod() { return new ACustomValueType(); }
    public int Property { get { return 0; } }
    public bool SimpleTypeMethod() { return false; }
    public Class ClassMethod() { return null; }
    public void ParameterFullMethod(IInterface anInterface, AnEnum anEnum, DateTime aValueType, int aSimpleType, Class aClass) {}
  }
}
