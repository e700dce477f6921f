/*
 * Three NUnit fixtures check the same resource lookup calls against three set-ups: a ResourceStack
 * built over content directories, a ContentResourceTable built with the same arguments, and a
 * ResourceStack built over the embedded assembly in BaseTest.Embedded. Each SetUp builds a fresh
 * instance before every test. Tests that flip IgnoreCase or call Push therefore cannot change what
 * later tests see. The tests cover key listing, string and object lookup with and without a
 * namespace or culture, case sensitivity, and how a pushed layer changes later results.
 */
namespace Calbelia.Resources
{
	using System.Globalization;
	using System.Reflection;

	using Calbelia.Collections;
	using Calbelia.Resources.Core;
	using Microsoft.Win32;

	using NUnit.Framework;

	/// <summary>
	/// Runs lookups through a ResourceStack whose sources are the content name, root directory and
	/// relative paths from BaseTest.Content.
	/// </summary>
	[TestFixture]
	public class ContentResourceStackTest : BaseTest
	{
		// Members

		private ResourceStack m_stack;

		// Methods

		[SetUp]
		public void SetUp()
		{
			// The field is replaced before each test, so an IgnoreCase change or a Push in one
			// test does not carry into the next.
			m_stack = new ResourceStack("Calbelia.Core.Test.Source.Resources.Resource",
				BaseTest.Content.Name, BaseTest.Content.RootDir, BaseTest.Content.RelPaths);
		}

		/// <summary>
		/// Left empty because SetUp replaces the field, and this fixture keeps no other state
		/// between tests.
		/// </summary>
		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void GetKeys()
		{
			// Each key listing is wrapped in a StringSet before it is compared with the expected
			// set from BaseTest.Content.
			StringSet a = new StringSet(m_stack.GetKeys());
			Assert.AreEqual(BaseTest.Content.AllKeys, a);

			// Passing true asks for full names, so the result is checked against AllKeysFullName
			// rather than AllKeys.
			a = new StringSet(m_stack.GetKeys(true));
			Assert.AreEqual(BaseTest.Content.AllKeysFullName, a);

			// A namespace argument limits the listing to that namespace's keys, here checked
			// against GraphicsKeysFullName.
			a = new StringSet(m_stack.GetKeys("Resource.Graphics", true));
			Assert.AreEqual(BaseTest.Content.GraphicsKeysFullName, a);
		}

		[Test]
		public void GetString()
		{
			// An unqualified key that also exists in another namespace resolves to the Strings1
			// entry, so the expected value is "Strings1.Hello".
			string a = m_stack.GetString("Hello");
			Assert.AreEqual("Strings1.Hello", a);
		}

		[Test]
		public void GetStringSpecifyCulture()
		{
			// The same key with the fr-CH culture is expected to return the localized
			// "Strings1.Bonjour" instead of the default value.
			string a = m_stack.GetString("Hello", new CultureInfo("fr-CH"));
			Assert.AreEqual("Strings1.Bonjour", a);
		}

		[Test]
		public void GetStringSpecifyNamespace()
		{
			// "Collision" exists in both Strings1 and Strings2, and the namespace argument picks
			// between them: Strings1 gives "Strings1.Collision" and Strings2 gives
			// "Strings2.Collision".
			string a = m_stack.GetString("Resource.Strings1", "Collision");
			Assert.AreEqual("Strings1.Collision", a);

			a = m_stack.GetString("Resource.Strings2", "Collision");
			Assert.AreEqual("Strings2.Collision", a);
		}

        [Test]
        public void GetObject()
        {
            object oA = m_stack.GetObject("Bitmap.bmp");
            Assert.IsNotNull(oA);
            // Comparing GetType() with typeof requires the exact Bitmap type, so a subclass would
            // fail this check.
            Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Bitmap));
        }

		[Test]
		public void GetObjectSpecifyCulture()
		{
			object oA = m_stack.GetObject("Resources.Resource", "Icon.ico", new CultureInfo("fr-CH"));
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Icon));

			object oB = m_stack.GetObject("Resources.Resource", "Files.Icon.ico", new CultureInfo("fr-CH"));
			Assert.IsNotNull(oB);
			Assert.IsTrue(oB.GetType() == typeof(System.Drawing.Icon));

			// The two keys must give distinct instances, and CompareIcons must still find their
			// icon content equal.
			Assert.AreNotSame(oA, oB);
			Assert.IsTrue(BaseTest.CompareIcons((System.Drawing.Icon) oA, (System.Drawing.Icon) oB));
		}
		
		[Test]
		public void GetObjectSpecifyNamespace()
		{
			object oA = m_stack.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Icon));
			
			object oB = m_stack.GetObject("Resources.Resource", "Icon.ico");
			Assert.IsNotNull(oB);
			Assert.IsTrue(oB.GetType() == typeof(System.Drawing.Icon));

			// "Icon.ico" looked up under two namespaces gives two separate objects whose icon
			// content CompareIcons finds equal.
			Assert.AreNotSame(oA, oB);
			Assert.IsTrue(BaseTest.CompareIcons((System.Drawing.Icon) oA, (System.Drawing.Icon) oB));
		}

		[Test]
		public void GetObjectCaseSensitivity()
		{
			object o = m_stack.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			// With IgnoreCase at its default, a key that differs only in case is expected to
			// return null rather than throw.
			o = m_stack.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(o);
			// Turning IgnoreCase on makes the same upper-case key resolve to the icon.
			m_stack.IgnoreCase = true;
			o = m_stack.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			m_stack.IgnoreCase = false;
			System.Drawing.Icon icon = m_stack.GetIcon("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(icon);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			// GetIcon follows the same case rule as GetObject and returns null for the mismatched
			// case.
			icon = m_stack.GetIcon("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(icon);
			o = m_stack.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(o);
		}

		[Test]
		public void Overloading_GetObject()
		{
			string strings1_hello = m_stack.GetString("Resource.Strings1", "Hello");
			Assert.AreEqual("Strings1.Hello", strings1_hello);

			// After Push("Overload"), the unqualified "Hello" returns "Strings1.Overload.Hello" in
			// place of "Strings1.Hello", so the pushed layer takes precedence.
			m_stack.Push("Overload");
			string overload_hello = m_stack.GetString("Hello");
			Assert.AreEqual("Strings1.Overload.Hello", overload_hello);
		}

		[Test]
		public void Overloading_GetObjectSpecifyCulture()
		{
			string s = m_stack.GetString("Hello", new CultureInfo("fr-CH"));
			Assert.AreEqual("Strings1.Bonjour", s);

			// The pushed layer also wins for culture-specific lookups: fr-CH moves from
			// "Strings1.Bonjour" to "Strings1.Overload.Bonjour".
			m_stack.Push("Overload");
			s = m_stack.GetString("Hello", new CultureInfo("fr-CH"));
			Assert.AreEqual("Strings1.Overload.Bonjour", s);
		}

	}


	/// <summary>
	/// Repeats the content-stack checks against ContentResourceTable with the same constructor
	/// arguments and the same expected results. It has no Push tests.
	/// </summary>
	[TestFixture]
	public class ContentResourceTableTest : BaseTest
	{
		// Members

		private ContentResourceTable m_table;

		// Methods

		[SetUp]
		public void SetUp()
		{
			// A fresh table is built for each test, because GetObjectCaseSensitivity changes
			// IgnoreCase.
			m_table = new ContentResourceTable("Calbelia.Core.Test.Source.Resources.Resource",
				BaseTest.Content.Name, BaseTest.Content.RootDir, BaseTest.Content.RelPaths);
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void GetKeys()
		{
			StringSet a = new StringSet(m_table.GetKeys());
			Assert.AreEqual(BaseTest.Content.AllKeys, a);

			a = new StringSet(m_table.GetKeys(true));
			Assert.AreEqual(BaseTest.Content.AllKeysFullName, a);

			a = new StringSet(m_table.GetKeys("Resource.Graphics", true));
			Assert.AreEqual(BaseTest.Content.GraphicsKeysFullName, a);
		}

		[Test]
		public void GetString()
		{
			string a = m_table.GetString("Hello");
			Assert.AreEqual("Strings1.Hello", a);
		}

		[Test]
		public void GetStringSpecifyCulture()
		{
			string a = m_table.GetString("Hello", new CultureInfo("fr-CH"));
			Assert.AreEqual("Strings1.Bonjour", a);
		}

		[Test]
		public void GetStringSpecifyNamespace()
		{
			string a = m_table.GetString("Resource.Strings1", "Collision");
			Assert.AreEqual("Strings1.Collision", a);

			a = m_table.GetString("Resource.Strings2", "Collision");
			Assert.AreEqual("Strings2.Collision", a);
		}

		[Test]
		public void GetObject()
		{
			object oA = m_table.GetObject("Bitmap.bmp");
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Bitmap));
		}

		[Test]
		public void GetObjectSpecifyCulture()
		{
			object oA = m_table.GetObject("Resources.Resource", "Icon.ico", new CultureInfo("fr-CH"));
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Icon));

			object oB = m_table.GetObject("Resources.Resource", "Files.Icon.ico", new CultureInfo("fr-CH"));
			Assert.IsNotNull(oB);
			Assert.IsTrue(oB.GetType() == typeof(System.Drawing.Icon));

			Assert.AreNotSame(oA, oB);
			Assert.IsTrue(BaseTest.CompareIcons((System.Drawing.Icon) oA, (System.Drawing.Icon) oB));
		}
		
		[Test]
		public void GetObjectSpecifyNamespace()
		{
			object oA = m_table.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Icon));
			
			object oB = m_table.GetObject("Resources.Resource", "Icon.ico");
			Assert.IsNotNull(oB);
			Assert.IsTrue(oB.GetType() == typeof(System.Drawing.Icon));

			Assert.AreNotSame(oA, oB);
			Assert.IsTrue(BaseTest.CompareIcons((System.Drawing.Icon) oA, (System.Drawing.Icon) oB));
		}

		[Test]
		public void GetObjectCaseSensitivity()
		{
			object o = m_table.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_table.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(o);
			// The table exposes the same IgnoreCase switch as the stack, and the expected results
			// are identical.
			m_table.IgnoreCase = true;
			o = m_table.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			m_table.IgnoreCase = false;
			System.Drawing.Icon icon = m_table.GetIcon("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(icon);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			icon = m_table.GetIcon("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(icon);
			o = m_table.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(o);
		}
	}


	/// <summary>
	/// Runs the lookups against a ResourceStack read from BaseTest.Embedded.Assembly instead of
	/// content directories.
	/// </summary>
	[TestFixture]
	public class EmbeddedResourceStackTest : BaseTest
	{
		// Members

		private ResourceStack m_stack;

		// Methods

		[SetUp]
		public void SetUp()
		{
			// Rebuilt before each test, because the overload tests Push a layer and the case test
			// toggles IgnoreCase.
			m_stack = new ResourceStack(BaseTest.Embedded.Assembly, false);
		}
		
		[TearDown]
		public void TearDown()
		{
		}
		
		[Test]
		public void GetKeys()
		{
			StringSet a = new StringSet(m_stack.GetKeys());
			Assert.AreEqual(BaseTest.Embedded.AllKeys, a);

			a = new StringSet(m_stack.GetKeys(true));
			Assert.AreEqual(BaseTest.Embedded.AllKeysFullName, a);

			a = new StringSet(m_stack.GetKeys("Resource.Graphics", true));
			Assert.AreEqual(BaseTest.Embedded.GraphicsKeysFullName, a);
		}

		[Test]
		public void GetString()
		{
			// The plain string tests in this fixture check only that a value is found, not what it
			// is.
			string a = m_stack.GetString("Hello");
			Assert.IsNotNull(a);
		}

		[Test]
		public void GetStringSpecifyCulture()
		{
			string a = m_stack.GetString("Hello", new CultureInfo("fr-CH"));
			Assert.IsNotNull(a);
		}

		[Test]
		public void GetStringSpecifyNamespace()
		{
			string a = m_stack.GetString("Resource.Strings1", "Collision");
			Assert.IsNotNull(a);

			a = m_stack.GetString("Resource.Strings2", "Collision");
			Assert.IsNotNull(a);
		}

		[Test]
		public void GetObject()
		{
			object oA = m_stack.GetObject("Bitmap.bmp");
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Bitmap));

			// With embedded resources, an unqualified "Icon.ico" is expected to resolve to an Icon
			// as well as "Bitmap.bmp" to a Bitmap.
			object oB = m_stack.GetObject("Icon.ico");
			Assert.IsNotNull(oB);
			Assert.IsTrue(oB.GetType() == typeof(System.Drawing.Icon));
		}

		[Test]
		public void GetObjectSpecifyCulture()
		{	// Since the culture specific icon is not present, should still default to base icon
			object oA = m_stack.GetObject("Icon.ico", new CultureInfo("af-ZA"));
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Icon));
		}
		
		[Test]
		public void GetObjectSpecifyNamespace()
		{
			object oA = m_stack.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(oA);
			Assert.IsTrue(oA.GetType() == typeof(System.Drawing.Icon));
			
			object oB = m_stack.GetObject("Resources.Resource", "Icon.ico");
			Assert.IsNotNull(oB);
			Assert.IsTrue(oB.GetType() == typeof(System.Drawing.Icon));
		}

		[Test]
		public void GetObjectCaseSensitivity()
		{	// We're not discriminating with this test. We're just verifying assembly reference resources work in all cases

			// Full name case sensitivity
			object o = m_stack.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			// With IgnoreCase off, the expected results differ by namespace: upper case misses
			// under "Resource.Graphics" but is found under "Resources.Resource".
			o = m_stack.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(o);
			o = m_stack.GetObject("Resources.Resource", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("Resources.Resource", "ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));

			// Partial name case sensitivity
			o = m_stack.GetObject("Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			// An unqualified upper-case name is expected to resolve even with IgnoreCase off.
			o = m_stack.GetObject("ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));

			// Full name case insensitivity
			m_stack.IgnoreCase = true;
			o = m_stack.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("Resources.Resource", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("Resources.Resource", "ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));

			// Partial name case insensitivity
			o = m_stack.GetObject("Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));

			// The checks that follow repeat the first block, to confirm that turning IgnoreCase
			// off brings back the "Resource.Graphics" miss.
			m_stack.IgnoreCase = false;

			// Full name case sensitivity
			o = m_stack.GetObject("Resource.Graphics", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("Resource.Graphics", "ICON.ICO");
			Assert.IsNull(o);
			o = m_stack.GetObject("Resources.Resource", "Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("Resources.Resource", "ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));

			// Partial name case sensitivity
			o = m_stack.GetObject("Icon.ico");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
			o = m_stack.GetObject("ICON.ICO");
			Assert.IsNotNull(o);
			Assert.IsTrue(o.GetType() == typeof(System.Drawing.Icon));
		}

		[Test]
		public void Overloading_GetObject()
		{
			string strings1_hello = m_stack.GetString("Hello");
			Assert.AreEqual("Strings1.Hello", strings1_hello);

			// With a pushed "Overload" layer, "Hello" moves from "Strings1.Hello" to
			// "Overload.Strings1.Hello". The expected value differs in shape from the content
			// fixture's, but in both the pushed layer wins.
			m_stack.Push("Overload");
			string overload_hello = m_stack.GetString("Hello");
			Assert.AreEqual("Overload.Strings1.Hello", overload_hello);
		}

		[Test]
		public void Overloading_GetObjectSpecifyCulture()
		{
			string s = m_stack.GetString("Hello", new CultureInfo("fr-CH"));
			Assert.AreEqual("Strings1.Bonjour", s);

			m_stack.Push("Overload");
			s = m_stack.GetString("Hello", new CultureInfo("fr-CH"));
			Assert.AreEqual("Overload.Strings1.Bonjour", s);
		}

		[Test]
		public void Overloading_GetObjectSpecifyNamespace()
		{
			string strings1_collision = m_stack.GetString("Resource.Strings1", "Collision");
			Assert.AreEqual("Strings1.Collision", strings1_collision);

			string strings2_collision = m_stack.GetString("Resource.Strings2", "Collision");
			Assert.AreEqual("Strings2.Collision", strings2_collision);

			m_stack.Push("Overload");
			// A namespace-qualified lookup still goes through the pushed layer: each namespace's
			// "Collision" gains the "Overload." prefix, and Strings1 and Strings2 remain distinct.
			string strings1_collision_overload = m_stack.GetString("Resource.Strings1", "Collision");
			Assert.AreEqual("Overload.Strings1.Collision", strings1_collision_overload);

			string strings2_collision_overload = m_stack.GetString("Resource.Strings2", "Collision");
			Assert.AreEqual("Overload.Strings2.Collision", strings2_collision_overload);
		}
	}
}
