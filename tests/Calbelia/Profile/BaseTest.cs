/*
 * Runs one NUnit suite against several profile stores. Each concrete fixture supplies
 * CreateProfile and Clean, and every test here then runs against that store. Tests write a fixed
 * set of string, integer, double and boolean entries into a section and read them back. Each
 * GetValue call gets its own fallback, so an absent entry can be told apart from a stored one.
 * Clean runs before and after every test, so entries left by an earlier run cannot break
 * CheckEmpty. The Create/Check Entries hooks are virtual, so a fixture can write or inspect the
 * backing store directly instead of going through the profile.
 */
using System;

using System.Data;

using NUnit.Framework;
using Calbelia.Collections;

namespace Calbelia.Profile
{
	public abstract class BaseTest
	{
		protected const string Manufacturer				= "Calbelia";
		/// <summary>
		/// The name holds a backslash, so wherever it becomes part of a key or path it spans two
		/// levels, as the registry fixture's root keys show.
		/// </summary>
		protected const string ProductName				= @"Development\ProfileTest";
		protected const string ProductVer1				= "1.0";
		protected const string ProductVer2				= "2.0";

		internal static readonly ProductId ProductId1 	= new ProductId(Manufacturer, ProductName, ProductVer1);
		internal static readonly ProductId ProductId2	= new ProductId(Manufacturer, ProductName, ProductVer2);


		/// <summary>
		/// An empty section name, used by the registry fixture to put entries straight under the
		/// root key.
		/// </summary>
		protected const string EmptySection1 = "";
		protected const string Section1 = "_Section1";
		/// <summary>
		/// Nested under Section1 through a backslash. RemoveSection expects that removing Section1
		/// leaves this section's values in place.
		/// </summary>
		protected const string Section11 = @"_Section1\Section11";
		protected const string Section12 = @"_Section1\Section12";

		/// <summary>
		/// An entry with an empty name, stored with DefaultValue1 like any other entry.
		/// </summary>
		protected const string EmptyEntry1		= "";
		protected const string StringEntry1		= "StringEntry1";
		protected const string IntegerEntry1	= "IntegerEntry1";
		protected const string DoubleEntry1		= "DoubleEntry1";
		protected const string BooleanEntry1	= "BooleanEntry1";
		protected const string ObjectEntry1		= "ObjectEntry1";
		protected const string BinaryEntry1		= "BinaryEntry1";


		protected const string DefaultValue1	= "DefaultValue1";
		protected const string StringValue1		= "Value1";
		protected const int IntegerValue1		= 1957;
		protected const double DoubleValue1	= 3.141592653;
		protected const bool BooleanValue1		= true;

		/// <summary>
		/// The fallbacks passed to GetValue differ from the stored values (int.MaxValue against
		/// 1957, false against true). CheckValues therefore cannot pass by getting a fallback back,
		/// and CheckEmpty cannot pass by getting a stored value.
		/// </summary>
		protected const string DefaultValueX	= "kdhhrndhtyosjdmdls";
		protected const string StringValueX		= "kfjeuabfkehjduicme";
		protected const int IntegerValueX		= int.MaxValue;
		protected const double DoubleValueX		= double.MaxValue;
		protected const bool BooleanValueX		= false;


		/// <summary>
		/// The exact set CompoundSection expects from GetSections, with nested sections given by
		/// their full backslash paths.
		/// </summary>
		protected static readonly StringSet AllSections = new StringSet(new string[]{Section1, Section11, Section12});


		#region Checking

		/// <summary>
		/// Must return a profile backed by the store under test for the given principal and
		/// product. It is called for both CurrentUser and LocalMachine, and for both product ids.
		/// </summary>
		protected abstract IProfile CreateProfile(Principal principal, ProductId productId);

		/// <summary>
		/// Must remove everything the tests can write, for every principal and product id used
		/// here.
		/// </summary>
		protected abstract void Clean();

		[SetUp]
		public void SetUp()
		{
			// Set before Clean, so it is already in effect while leftovers are deleted.
			Calbelia.Diagnostics.Log.Log.ErrorFeedback=false;
			Clean();
		}

		[TearDown]
		public void TearDown()
		{
			Clean();
		}

		[Test]
		public void SetValue()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section1);

			SetValues(profile, Section1);

			CheckEntries(profile, Section1);
		}


		[Test]
		public void GetValue()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section1);

			CreateEntries(profile, Section1);

			CheckValues(profile, Section1);
		}


		[Test]
		public void StackSetValue()
		{
			// The stack layers a CurrentUser profile over a LocalMachine one; see
			// CreateProfileStack.
			IProfile profile = CreateProfileStack(ProductId1);

			CheckEmpty(profile, Section1);

			SetStackValues(profile, Section1);

			CheckStackEntries(profile, Section1);

			CheckStackValues(profile, Section1);

			// Reads all five entries through the stack, including the two written only to the
			// LocalMachine layer. The test expects the stack to surface those lower-layer values.
			CheckValues(profile, Section1);
		}


		[Test]
		public void StackGetValue()
		{
			IProfile profile = CreateProfileStack(ProductId1);

			CheckEmpty(profile, Section1);

			CreateStackEntries(profile, Section1);

			CheckStackValues(profile, Section1);

			CheckValues(profile, Section1);
		}


		[Test]
		public void SetGetObject()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section1);

			MyObject obj1 = new MyObject(123, 456);

			profile.SetObject(Section1, ObjectEntry1, obj1);

			MyObject obj2 = (MyObject) profile.GetObject(Section1, ObjectEntry1);

			// Fields are compared one by one because the object read back need not be the same
			// instance as obj1.
			Assert.AreEqual(obj1.X, obj2.X);
			Assert.AreEqual(obj1.Y, obj2.Y);
		}



		[Test]
		public void SetGetData()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section1);
			CheckEmpty(profile, Section11);

			SetValues(profile, Section1);
			// The section is copied as a DataTable into a second section, and CheckValues then
			// expects the same five values there.
			DataTable data = profile.GetData(Section1);

			profile.SetData(Section11, data);
			CheckValues(profile, Section11);

			IProfile profileX = CreateProfile(Principal.CurrentUser, ProductId2);
			CheckEmpty(profileX, Section1);
			CheckEmpty(profileX, Section11);

			// Copying the whole Data from the ProductId1 profile into the empty ProductId2 profile
			// is expected to carry over both sections.
			profileX.Data = profile.Data;
			CheckValues(profileX, Section1);
			CheckValues(profileX, Section11);
		}


		[Test]
		public void RemoveEntry()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section1);

			SetValues(profile, Section1);

			CheckValues(profile, Section1);

			RemoveValues(profile, Section1);

			CheckEmpty(profile, Section1);
		}

		[Test]
		public void RemoveSection()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section1);
			CheckEmpty(profile, Section11);

			SetValues(profile, Section1);
			SetValues(profile, Section11);

			CheckValues(profile, Section1);
			CheckValues(profile, Section11);

			// Removing the parent section must not take the nested Section11 with it.
			profile.RemoveSection(Section1);
			CheckEmpty(profile, Section1);
			CheckValues(profile, Section11);

			profile.RemoveSection(Section11);
			CheckEmpty(profile, Section1);
			CheckEmpty(profile, Section11);
		}


		[Test]
		public void CompoundSection()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section1);
			CheckEmpty(profile, Section11);
			CheckEmpty(profile, Section12);

			SetValues(profile, Section1);
			SetValues(profile, Section11);
			SetValues(profile, Section12);

			StringSet sectionSet = new StringSet(profile.GetSections());
			Assert.AreEqual(AllSections, sectionSet);
		}


		[Test]
		public void SetValueCompoundSection()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section11);

			SetValues(profile, Section11);

			CheckEntries(profile, Section11);
		}

		[Test]
		public void GetValueCompoundSection()
		{
			IProfile profile = CreateProfile(Principal.CurrentUser, ProductId1);

			CheckEmpty(profile, Section11);

			CreateEntries(profile, Section11);

			CheckValues(profile, Section11);
		}


		[Test]
		public void StackSetValueCompoundSection()
		{
			IProfile profile = CreateProfileStack(ProductId1);

			CheckEmpty(profile, Section11);

			SetStackValues(profile, Section11);

			CheckStackEntries(profile, Section11);

			CheckStackValues(profile, Section11);

			CheckValues(profile, Section11);
		}


		[Test]
		public void StackGetValueCompoundSection()
		{
			IProfile profile = CreateProfileStack(ProductId1);

			CheckEmpty(profile, Section11);

			CreateStackEntries(profile, Section11);

			CheckStackValues(profile, Section11);

			CheckValues(profile, Section11);
		}

		protected IProfile CreateProfileStack(ProductId productId)
		{
			// LocalMachine is the bottom layer and CurrentUser is pushed on top. The registry
			// fixture shows that plain SetValue on the stack lands in the current-user layer.
			ProfileStack stack = new ProfileStack(CreateProfile(Principal.LocalMachine, productId));
			stack.Push(Principal.CurrentUser);
			return stack;
		}

		protected void SetValues(IProfile profile, string section)
		{
			profile.SetValue(section, EmptyEntry1, DefaultValue1);
			profile.SetValue(section, StringEntry1, StringValue1);
			profile.SetValue(section, IntegerEntry1, IntegerValue1);
			profile.SetValue(section, DoubleEntry1, DoubleValue1);
			profile.SetValue(section, BooleanEntry1, BooleanValue1);
		}


		protected void RemoveValues(IProfile profile, string section)
		{
			profile.RemoveEntry(section, EmptyEntry1);
			profile.RemoveEntry(section, StringEntry1);
			profile.RemoveEntry(section, IntegerEntry1);
			profile.RemoveEntry(section, DoubleEntry1);
			profile.RemoveEntry(section, BooleanEntry1);
		}


		protected void CheckValues(IProfile profile, string section)
		{
			// Each read passes the matching X fallback, so a missing entry fails with the fallback
			// value in the message.
			Assert.AreEqual(DefaultValue1, profile.GetValue(section, EmptyEntry1, DefaultValueX));
			Assert.AreEqual(StringValue1, profile.GetValue(section, StringEntry1, StringValueX));
			Assert.AreEqual(IntegerValue1, profile.GetValue(section, IntegerEntry1, IntegerValueX));
			Assert.AreEqual(DoubleValue1, profile.GetValue(section, DoubleEntry1, DoubleValueX));
			Assert.AreEqual(BooleanValue1, profile.GetValue(section, BooleanEntry1, BooleanValueX));
		}


		protected void CheckEmpty(IProfile profile, string section)
		{
			Assert.AreEqual(DefaultValueX, profile.GetValue(section, EmptyEntry1, DefaultValueX));
			Assert.AreEqual(StringValueX, profile.GetValue(section, StringEntry1, StringValueX));
			Assert.AreEqual(IntegerValueX, profile.GetValue(section, IntegerEntry1, IntegerValueX));
			Assert.AreEqual(DoubleValueX, profile.GetValue(section, DoubleEntry1, DoubleValueX));
			Assert.AreEqual(BooleanValueX, profile.GetValue(section, BooleanEntry1, BooleanValueX));
		}


		protected void SetStackValues(IProfile profile, string section)
		{
			profile.SetValue(section, EmptyEntry1, DefaultValue1);
			// String and double entries go to the machine layer and the other three go through the
			// stack. CheckStackValues reads them back the same way.
			profile.LocalMachine.SetValue(section, StringEntry1, StringValue1);
			profile.SetValue(section, IntegerEntry1, IntegerValue1);
			profile.LocalMachine.SetValue(section, DoubleEntry1, DoubleValue1);
			profile.SetValue(section, BooleanEntry1, BooleanValue1);
		}


		protected void CheckStackValues(IProfile profile, string section)
		{
			Assert.AreEqual(DefaultValue1, profile.GetValue(section, EmptyEntry1, DefaultValueX));
			Assert.AreEqual(StringValue1, profile.LocalMachine.GetValue(section, StringEntry1, StringValueX));
			Assert.AreEqual(IntegerValue1, profile.GetValue(section, IntegerEntry1, IntegerValueX));
			Assert.AreEqual(DoubleValue1, profile.LocalMachine.GetValue(section, DoubleEntry1, DoubleValueX));
			Assert.AreEqual(BooleanValue1, profile.GetValue(section, BooleanEntry1, BooleanValueX));
		}


		/// <summary>
		/// By default entries are written through the profile itself. The registry fixture
		/// overrides this to write raw registry values instead.
		/// </summary>
		protected virtual void CreateEntries(IProfile profile, string section)
		{
			SetValues(profile, section);
		}

		protected virtual void CheckEntries(IProfile profile, string section)
		{
			CheckValues(profile, section);
		}


		protected virtual void CreateStackEntries(IProfile profile, string section)
		{
			SetStackValues(profile, section);
		}

		protected virtual void CheckStackEntries(IProfile profile, string section)
		{
			CheckStackValues(profile, section);
		}

		#endregion


		#region Nested Types

		[Serializable]
		private class MyObject
		{
			public int X;
			public int Y;

			public MyObject(int x, int y)
			{
				X = x;
				Y = y;
			}
		}

		#endregion

	}
}
