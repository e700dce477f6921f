/*
 * Exercises RegistryManager against the real Windows registry, under RegistryManager.DEFAULT_ROOT
 * in both the local-machine and current-user hives. Every path passed to the manager is a full
 * string of the form hive-name\DEFAULT_ROOT\value-name. Appending a character to the value name
 * gives a name that is never written, which tests use to check the null or fallback result. The
 * nested subclass reaches the base GetValue and SetValue directly, while the other tests go
 * through IConfiguration. SetUp and TearDown delete the DEFAULT_ROOT tree from both hives, so
 * counts and missing-entry checks see no leftovers.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Runtime.Serialization;
using Microsoft.Win32;

using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Configuration.Registry
{
	/// <summary>
	/// Summary description for RegistryManagerTest.
	/// </summary>
	/// 
	[TestFixture]
	public class RegistryManagerTest
	{
		/// <summary>
		/// DEFAULT_KEY ends in a backslash, so it names the key with an empty value name. The
		/// value-name constants below are const, so they already hold their values when these
		/// static fields are initialised, even though they are declared later.
		/// </summary>
		private static string DEFAULT_KEY		= Microsoft.Win32.Registry.LocalMachine.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\';
		private static string STRING_KEY1		= Microsoft.Win32.Registry.LocalMachine.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + STRING_VALUE_NAME;
		/// <summary>
		/// Same value name as STRING_KEY1 but under the current-user hive, so tests can check that
		/// the two hives stay apart.
		/// </summary>
		private static string STRING_KEY2		= Microsoft.Win32.Registry.CurrentUser.Name  + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + STRING_VALUE_NAME;
		private static string INTEGER_KEY		= Microsoft.Win32.Registry.LocalMachine.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + INTEGER_VALUE_NAME;
		private static string BOOLEAN_KEY		= Microsoft.Win32.Registry.LocalMachine.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + BOOLEAN_VALUE_NAME;
		private static string DOUBLE_KEY		= Microsoft.Win32.Registry.LocalMachine.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + DOUBLE_VALUE_NAME;
		private static string OBJECT_KEY		= Microsoft.Win32.Registry.LocalMachine.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + OBJECT_VALUE_NAME;
		
		private const string		STRING_VALUE_NAME	= "Culture";
		private const string		INTEGER_VALUE_NAME	= "BatteryHigh";
		private const string		BOOLEAN_VALUE_NAME	= "MultiPen";
		private const string		DOUBLE_VALUE_NAME	= "Rate";
		private const string		OBJECT_VALUE_NAME	= "Object";
		
		private const string CULTURE					= "fr";
		
		#region TestFixture
		
		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}
		
		#endregion
		#region SetUp and TearDown method
		
		[SetUp]
		public void SetUp() 
		{
			CleanRegistry();
		}

		[TearDown]
		public void TearDown() 
		{
			CleanRegistry();
		}
			
		/// <summary>
		/// OpenSubKey returns null for a missing key, while DeleteSubKeyTree throws for one, so
		/// each hive is checked before deleting. Deleting under LocalMachine needs write access to
		/// that hive.
		/// </summary>
		protected void CleanRegistry()
		{
			object keyCheck = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistryManager.DEFAULT_ROOT);
			if (keyCheck != null)
			{
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(RegistryManager.DEFAULT_ROOT);
			}
			keyCheck = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryManager.DEFAULT_ROOT);
			if (keyCheck != null)
			{
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(RegistryManager.DEFAULT_ROOT);
			}
		}
		
		#endregion

		#region helpers methods
		
		/// <summary>
		/// Hides the base GetValue and SetValue with public versions that only forward to them, so
		/// tests can reach the untyped layer directly.
		/// </summary>
		protected class TestableRegistryManager : RegistryManager
		{
			new public object GetValue(string key)
			{
				return base.GetValue(key);
			}
			new public void SetValue(string key, object val)
			{
				base.SetValue(key, val);
			}
		}
		#endregion
		#region test of the .Net part of the RegistryManager

		[Test]
		public void SetValue_GetValue_string()
		{
			TestableRegistryManager manager = new TestableRegistryManager();

			manager.SetValue(STRING_KEY1, CULTURE);
			
			Assert.AreEqual(CULTURE, manager.GetValue(STRING_KEY1));
			// Appending 'x' gives the value name Culturex, which is never written, so null is
			// expected.
			Assert.IsNull(manager.GetValue(STRING_KEY1+'x'));
		}
		
		[Test]
		public void SetValue_GetValue_int()
		{
			TestableRegistryManager manager = new TestableRegistryManager();
			
			manager.SetValue(INTEGER_KEY, 10);
		
			// An int is expected to come back as a number equal to 10, while bool and double below
			// come back as strings.
			Assert.AreEqual(10, manager.GetValue(INTEGER_KEY));
			Assert.IsNull(manager.GetValue(INTEGER_KEY+'x'));
		}

		[Test]
		public void SetValue_GetValue_bool()
		{
			TestableRegistryManager manager = new TestableRegistryManager();

			manager.SetValue(BOOLEAN_KEY, true);
		
			// A bool is expected to be stored as text, so writing true reads back as "True".
			Assert.AreEqual(Convert.ToString(true), manager.GetValue(BOOLEAN_KEY));
			Assert.IsNull(manager.GetValue(BOOLEAN_KEY+'x'));
		}

		[Test]
		public void SetValue_GetValue_double()
		{
			TestableRegistryManager manager = new TestableRegistryManager();
			
			manager.SetValue(DOUBLE_KEY, 100.2);
		
			// Convert.ToString(100.2) follows the current culture, for example "100.2" or "100,2",
			// so the expected text depends on the machine's settings.
			Assert.AreEqual(Convert.ToString(100.2), manager.GetValue(DOUBLE_KEY));
			Assert.IsNull(manager.GetValue(DOUBLE_KEY+'x'));
		}
		#endregion
		#region tests of the MS.MFCMappings.MSIConfiguration.RegistryAccess methodes

		[Test]
		public void Contains()
		{
			IConfiguration manager = new RegistryManager();
			Assert.IsFalse(manager.Contains(STRING_KEY1));
			
			manager.SetString(STRING_KEY1, "de");
			Assert.IsTrue(manager.Contains(STRING_KEY1));
		}
		
		/// <summary>
		/// test that ContainsKey does well works for \ and \ plus value-name
		/// </summary>
		[Test]
		public void ContainsKey()
		{
			IConfiguration manager = new RegistryManager();
			// The first half addresses the key through DEFAULT_KEY's trailing backslash. The
			// second half appends a value name, and that path must read as absent until a value of
			// that name is written, even though the key already exists.
			Assert.IsFalse(manager.ContainsKey(DEFAULT_KEY));
			
			manager.SetString(DEFAULT_KEY, "");
			Assert.IsTrue(manager.ContainsKey(DEFAULT_KEY));

			string key = DEFAULT_KEY+STRING_VALUE_NAME;
			Assert.IsFalse(manager.ContainsKey(key));
			manager.SetString(key, "");
			Assert.IsTrue(manager.ContainsKey(key));
		}
		
		[Test]
		public void SetDoubleToDefaultValue()
		{
			IConfiguration manager = new RegistryManager();

			// After DEFAULT_KEY's trailing backslash the value name is empty, and a double stored
			// there must read back. DEFAULT_KEY+"x" names a value x that is never written, so the
			// 10.5 fallback is returned.
			manager.SetDouble(DEFAULT_KEY, 3.14);
			Assert.AreEqual(3.14, manager.GetDouble(DEFAULT_KEY,10.5));
			Assert.AreEqual(10.5, manager.GetDouble(DEFAULT_KEY+"x",10.5));
		}

		[Test]
		public void SetString_GetString()
		{
			IConfiguration manager = new RegistryManager();

			manager.SetString(STRING_KEY1, "de");
			Assert.AreEqual("de", manager.GetString(STRING_KEY1, "Unknown"));
			// Same value name, but under the current-user hive, where nothing was written, so the
			// fallback is expected.
			Assert.AreEqual("Unknown", manager.GetString(STRING_KEY2, "Unknown"));
		}

		[Test]
		public void SetInteger_GetInteger()
		{
			IConfiguration manager = new RegistryManager();

			manager.SetInteger(INTEGER_KEY, 70);
			Assert.AreEqual(70, manager.GetInteger(INTEGER_KEY, 10));
			Assert.AreEqual(10, manager.GetInteger(INTEGER_KEY+'x', 10));
		}

		[Test]
		public void SetBoolean_GetBoolean()
		{
			IConfiguration manager = new RegistryManager();

			manager.SetBoolean(BOOLEAN_KEY, true);
			Assert.AreEqual(true, manager.GetBoolean(BOOLEAN_KEY, false));
			Assert.AreEqual(false, manager.GetBoolean(BOOLEAN_KEY+'x', false));
		}

		[Test]
		public void SetDouble_GetDouble()
		{
			IConfiguration manager = new RegistryManager();

			manager.SetDouble(DOUBLE_KEY, 3.14);
			Assert.AreEqual(3.14, manager.GetDouble(DOUBLE_KEY, 10.5));
			Assert.AreEqual(10.5, manager.GetDouble(DOUBLE_KEY+'x', 10.5));
		}

		[Test]
		public void SetObject_GetObject()
		{
			IConfiguration manager = new RegistryManager();
			byte[] defaultValue = new byte[0];
			byte[] value = new byte[2]; value[0] = 10; value[1] = 20;

			manager.SetObject(OBJECT_KEY, value);
			// For the missing name, the empty default array is expected to be returned unchanged.
			Assert.IsTrue(Compare(value, (byte[])manager.GetObject(OBJECT_KEY, defaultValue)));
			Assert.IsTrue(Compare(defaultValue, (byte[])manager.GetObject(OBJECT_KEY+'x', defaultValue)));
		}
		
		[Test]
		public void RemoveValue()
		{
			RegistryManager manager = new RegistryManager();
			((IConfiguration)manager).SetString(STRING_KEY1, "abc");
			Assert.AreEqual("abc", ((IConfiguration)manager).GetString(STRING_KEY1, "Unknown"));
			((IConfiguration)manager).RemoveValue(STRING_KEY1);
			Assert.AreEqual("Unknown", ((IConfiguration)manager).GetString(STRING_KEY1, "Unknown"));
		}
		
		[Test]
		public void Remove()
		{
			IConfiguration manager = new RegistryManager();
			manager.SetString(STRING_KEY1, "abc");
			Assert.AreEqual("abc", manager.GetString(STRING_KEY1, "Unknown"));
			manager.Remove(STRING_KEY1);
			Assert.AreEqual("Unknown", manager.GetString(STRING_KEY1, "Unknown"));
		}

		[Test]
		public void Rename()
		{
			IConfiguration manager = new RegistryManager();
			manager.SetString(STRING_KEY1, "abc");
			Assert.IsTrue(manager.Contains(STRING_KEY1));
			Assert.AreEqual("abc", manager.GetString(STRING_KEY1, "Unknown"));
			Assert.IsFalse(manager.Contains(STRING_KEY2));
			// This moves a value across hives, from local machine to current user; afterwards it
			// must exist only at the target path.
			manager.Rename(STRING_KEY1, STRING_KEY2);
			Assert.IsTrue(manager.Contains(STRING_KEY2));
			Assert.AreEqual("abc", manager.GetString(STRING_KEY2, "Unknown"));
			Assert.IsFalse(manager.Contains(STRING_KEY1));
		}
		
		[Test]
		public void Copy()
		{
			IConfiguration manager = new RegistryManager();
			manager.SetString(STRING_KEY1, "abc");
			Assert.IsTrue(manager.Contains(STRING_KEY1));
			Assert.AreEqual("abc", manager.GetString(STRING_KEY1, "Unknown"));
			Assert.IsFalse(manager.Contains(STRING_KEY2));
			// Unlike Rename, Copy must leave the source value in place.
			manager.Copy(STRING_KEY1, STRING_KEY2);
			Assert.IsTrue(manager.Contains(STRING_KEY1));
			Assert.IsTrue(manager.Contains(STRING_KEY2));
			Assert.AreEqual("abc", manager.GetString(STRING_KEY2, "Unknown"));
		}
		
		[Test]
		public void ValueNames()
		{
			IConfiguration manager = new RegistryManager();
			manager.SetString(STRING_KEY1, "abc");
			manager.SetInteger(INTEGER_KEY, 123);
			manager.SetBoolean(BOOLEAN_KEY, true);
			manager.SetDouble(DOUBLE_KEY, 3.14);
			// SetUp cleared DEFAULT_ROOT, so exactly the four values written above are expected
			// directly under the key.
			string[] valueNames = manager.GetValueNames(DEFAULT_KEY);
			ArrayList valueNamesList = new ArrayList(valueNames);
			Assert.AreEqual(4, valueNamesList.Count);
			Assert.IsTrue(valueNamesList.Contains(STRING_VALUE_NAME));
			Assert.IsTrue(valueNamesList.Contains(INTEGER_VALUE_NAME));
			Assert.IsTrue(valueNamesList.Contains(BOOLEAN_VALUE_NAME));
			Assert.IsTrue(valueNamesList.Contains(DOUBLE_VALUE_NAME));
		}
		
		[Test]
		public void SubKeyNames()
		{
			IConfiguration manager = new RegistryManager();
			// The last segment of each path is the value name. These four writes therefore create
			// superkey\key1, holding three values, and superkey\key2, holding one.
			manager.SetString(DEFAULT_KEY+"superkey\\key1\\subkey11", "abc");
			manager.SetInteger(DEFAULT_KEY+"superkey\\key1\\subkey12", 123);
			manager.SetBoolean(DEFAULT_KEY+"superkey\\key1\\subkey21", true);
			manager.SetDouble(DEFAULT_KEY+"superkey\\key2\\subkey22", 3.14);
			// DEFAULT_KEY already ends in a backslash, so this path has a doubled separator. The
			// test still expects it to resolve superkey and return its two subkeys.
			string[] subKeyNames = manager.GetSubKeyNames(DEFAULT_KEY+"\\superkey\\");
			ArrayList subKeyNamesList = new ArrayList(subKeyNames);
			Assert.AreEqual(2, subKeyNamesList.Count);
			Assert.IsTrue(subKeyNamesList.Contains("key1"));
			Assert.IsTrue(subKeyNamesList.Contains("key2"));
		}
		
		[Test]
		public void ComplexeObjectPersistence()
		{
			IConfiguration manager = new RegistryManager();
			
			CompositeConfiguration config1 = new CompositeConfiguration(new Point(1, 2), 1, null);
			CompositeConfiguration config2 = new CompositeConfiguration(new Point(10, 20), 10, config1);
			// config2 holds config1 as its SubConfiguration, so one byte array carries both
			// objects through the round trip.
			manager.SetObject(OBJECT_KEY, BinarySerialize(config2));
			
			object loadedObject = BinaryDeserialize(manager.GetObject(OBJECT_KEY, null) as byte[]);
			CompositeConfiguration loadedConfig = loadedObject as CompositeConfiguration;
			Assert.IsNotNull(loadedConfig);
			Assert.AreEqual(config2.Location, loadedConfig.Location);
			Assert.AreEqual(config2.ProcessColumnWidth, loadedConfig.ProcessColumnWidth);
			Assert.IsNotNull(config2.SubConfiguration);
			Assert.AreEqual(config1.Location, loadedConfig.SubConfiguration.Location);
			Assert.AreEqual(config1.ProcessColumnWidth, loadedConfig.SubConfiguration.ProcessColumnWidth);
			Assert.IsNull(config1.SubConfiguration);
		}
		#endregion
		
		#region helpers methods
		/// <summary>
		/// A null array fails the test at the assert instead of returning false. Arrays of
		/// different length differ; otherwise bytes are compared in order and the first mismatch
		/// returns false, so two empty arrays compare equal.
		/// </summary>
		protected bool Compare(byte[] a1, byte[] a2)
		{
			Assert.IsTrue(a1 != null);
			Assert.IsTrue(a2 != null);
			
			if (a1.Length != a2.Length)
			{
				return false;
			}
			
			for (int i = 0; i < a1.Length; i++)
			{
				if (!a1[i].Equals(a2[i]))
				{
					return false;
				}
			}

			return true;
		}
		
		/// <summary>
		/// Writes value with a DataContractSerializer built for CompositeConfiguration into a
		/// memory stream and returns the stream's bytes.
		/// </summary>
		private byte[] BinarySerialize(object value)
		{
			MemoryStream fs = new MemoryStream();
			DataContractSerializer serializer = new DataContractSerializer(typeof(CompositeConfiguration));
			serializer.WriteObject(fs, value);
			return fs.ToArray();
		}
		
		/// <summary>
		/// Uses a serializer for the same type, so the buffer must come from BinarySerialize.
		/// </summary>
		private object BinaryDeserialize(byte[] buffer)
		{
			MemoryStream fs = new MemoryStream(buffer);
			DataContractSerializer serializer = new DataContractSerializer(typeof(CompositeConfiguration));
			return serializer.ReadObject(fs);
		}
		
		/// <summary>
		/// Serializable, so DataContractSerializer writes its fields, including the nested
		/// SubConfiguration. Point is a struct, so it is written and compared by its X and Y.
		/// </summary>
		[Serializable]
		private class CompositeConfiguration
		{
			public Point Location;
			public int ProcessColumnWidth;
			public CompositeConfiguration SubConfiguration;
			
			public CompositeConfiguration(Point location, int processColumnWidth, CompositeConfiguration subConfiguration)
			{
				Location = location;
				ProcessColumnWidth = processColumnWidth;
				SubConfiguration = subConfiguration;
			}
		}

		#endregion
	}
}
