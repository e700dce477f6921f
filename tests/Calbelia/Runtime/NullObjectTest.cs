/*
 * Checks what NullObject.ForType returns for value types, interfaces and a concrete class, and how
 * its second argument decides whether reference-typed results are null or further null objects.
 * Each test builds its own object, so SetUp and TearDown do nothing.
 */
using System;

using NUnit.Framework;

namespace Calbelia.Runtime
{
	[TestFixture] 
	public class NullObjectTest
	{
		[SetUp] 
		public void SetUp() { }

    	[TearDown] 
	    public void TearDown() { }

	    [ExpectedException( typeof(ArgumentException ) )]
		[Test]
		public void ValueTypeTest()
		{
		  // A value type gets no null object, so ForType is expected to throw ArgumentException
		  // here.
		  ValueType o = (ValueType)NullObject.ForType(typeof(ValueType));
		}
		
	    [Test]
		public void InterfaceTest()
		{
			IInterface i1 = NullObject.ForType(typeof(IInterface), false) as IInterface;

			i1.VoidMethod();
			// With false as the second argument, members return the defaults checked below: null
			// for references, E1, DateTime.MinValue (equal to new DateTime()), a default struct, 0
			// and false. Void calls and calls with arguments simply return.
			Assert.AreEqual(null, i1.InterfaceMethod());
		    Assert.AreEqual(AnEnum.E1, i1.EnumMethod());
		    Assert.AreEqual(DateTime.MinValue, i1.ValueTypeMethod());
		    Assert.AreEqual(new ACustomValueType(), i1.CustomValueTypeMethod());
			Assert.AreEqual(0, i1.Property);
			Assert.AreEqual(false, i1.SimpleTypeMethod());
			Assert.IsNull(i1.ClassMethod());
			i1.ParameterFullMethod(i1, AnEnum.E1, DateTime.MinValue, 10, new Class() );
		}

	    [Test]
		public void ClassTest()
		{
			// Built from the concrete Class rather than the interface, yet expected to behave the
			// same way.
			IInterface i1 = NullObject.ForType(typeof(Class), false) as IInterface; 

			i1.VoidMethod();
			Assert.AreEqual(null, i1.InterfaceMethod());
		    Assert.AreEqual(AnEnum.E1, i1.EnumMethod());
		    Assert.AreEqual(DateTime.MinValue, i1.ValueTypeMethod());
		    Assert.AreEqual(new ACustomValueType(), i1.CustomValueTypeMethod());
			Assert.AreEqual(0, i1.Property);
			Assert.AreEqual(false, i1.SimpleTypeMethod());
			Assert.IsNull(i1.ClassMethod());
			i1.ParameterFullMethod(i1, AnEnum.E1, DateTime.MinValue, 10, new Class() );
		}

		[Test]
		[ExpectedException(typeof(NullReferenceException))]
		public void NonRecursiveTest()
		{
      IInterface i1 = NullObject.ForType(typeof(IInterface), false) as IInterface;
			// The first call returns null because recursion is off, so the second call throws.
			IInterface i2 = i1.InterfaceMethod().InterfaceMethod();
		}

		[Test]
		public void RecursiveTest()
		{
			IInterface i1 = NullObject.ForType(typeof(IInterface), true) as IInterface;

			// With true, interface- and class-typed results are null objects themselves, so
			// chained calls keep working.
			IInterface i2 = i1.InterfaceMethod().InterfaceMethod();
      Assert.IsNotNull(i2);
			i2.VoidMethod();
			Assert.IsNotNull(i2.InterfaceMethod());
		    Assert.AreEqual(AnEnum.E1, i2.EnumMethod());
		    Assert.AreEqual(DateTime.MinValue, i2.ValueTypeMethod());
		    Assert.AreEqual(new ACustomValueType(), i2.CustomValueTypeMethod());
			Assert.AreEqual(0, i2.Property);
			Assert.AreEqual(false, i2.SimpleTypeMethod());
			Assert.IsNotNull(i2.ClassMethod());
			i2.ParameterFullMethod(i2, AnEnum.E1, DateTime.MinValue, 10, new Class() );
		}
	}
}
