/*
 * Records test outcomes as "Result" child nodes under one XML test node. Check helpers compare a
 * file version, a regex-parsed file value, a registry value or the presence of a registry branch
 * against an expectation, and log Passed or Failed. Reset captures a time and memory baseline.
 * Elapsed and the Incremental methods report the change since the last Reset, while the Total
 * methods report absolute sizes. Fixtures call Reset just before the measured operation and log
 * the figures in TearDown.
 */
using System;
using Calbelia.StreamPoint.Xml;
using Calbelia.Timers;
using Calbelia.StreamPoint.IO;
using Calbelia.Runtime;
using Calbelia.StreamPoint.Text;

namespace Calbelia.StreamPoint.ComponentTesting {
	public class Log {
		/// <summary>
		/// Outcome written to each row's "result" attribute; na marks informational values that
		/// have no verdict.
		/// </summary>
		public enum Test { Passed, Failed, na};
		XmlVarNode m_xmlTest;
		ITime m_time;
		IMemory m_garbageCollector;
		IMemory m_workingSet;
		/// <summary>
		/// Managed-memory baseline in kilobytes, taken at the last Reset.
		/// </summary>
		double m_memoryUsed;
		double m_workingSetUsed;
		/// <summary>
		/// Time baseline in seconds, taken at the last Reset.
		/// </summary>
		double m_startDate;

		public Log(XmlVarNode xmlTest) {
			m_xmlTest = xmlTest;
			m_garbageCollector = new GarbageCollector();
			m_workingSet = new WorkingSet();
			m_time = new Time();
			// Setting the baselines here means Elapsed and the Incremental methods work even if
			// Reset is never called.
			Reset();
		}
		
		public override string ToString() {
			string result = "";
			foreach (XmlVarNode xml in m_xmlTest.SelectNodes("Result")) {
				// Puts CRLF between rows but not before the first one.
				result += result == "" ? "" : "\r\n";
				result += xml.GetVariable("@name") + " = ";
				result +=  xml.InnerText;
				// Units follow the value with no space. For example, value "5" with units "ms"
				// gives "name = 5ms (desc)". The Passed/Failed attribute is not shown.
				result +=  xml.GetVariable("@units") +
				" " + "(" + xml.GetVariable("@description") + ")";
			}
			return result;
		}

		public void Clear() {
			// The name attribute is captured before Clear and appended back after it, so a cleared
			// test node keeps its identifying name; nothing is restored if it had none.
			System.Xml.XmlAttribute attribute = m_xmlTest.Xml.Attributes["name"];
			m_xmlTest.Clear();
			if (attribute != null) {
				m_xmlTest.Xml.Attributes.Append(attribute);
			}
		}
		
		public XmlVarNode Xml { get { return m_xmlTest; } }

		public void Result(string name, string result, string units, Test test, string description) {
			// Each call adds a new row, and rows with the same name are not merged.
			XmlVarNode node = m_xmlTest.CreateNode("Result");
			node.SetAttribute("name", XmlUtils.ToText(name));
			node.SetAttribute("units", XmlUtils.ToText(units));
			node.SetAttribute("description", XmlUtils.ToText(description));
			node.SetAttribute("result", XmlUtils.ToText(test.ToString()));
			node.InnerText = XmlUtils.ToText(result);
		}
		
		public void Result(string name, string result, Test test, string description) {
			Result(name, result, "", test, description);
		}
		
		public void Value(string name, string result, string description) {
			Result(name, result, "", Test.na, description);
		}

		public void Value(string name, string result, string units, string description) {
			Result(name, result, units, Test.na, description);
		}

		/// <summary>
		/// Three cases: a null expected value logs the version as information; an exact match logs
		/// Passed; anything else logs Failed with the failure message appended.
		/// </summary>
		public void FileVersion(string name, string filePath, string expectedValue, string failureMessage) {
			System.Diagnostics.FileVersionInfo fileVersionInfo =  System.Diagnostics.FileVersionInfo.GetVersionInfo(filePath);
			if (expectedValue == null) {
				Value(name, fileVersionInfo.FileVersion, "File version of " + System.IO.Path.GetFileName(filePath));
			} else if (expectedValue == fileVersionInfo.FileVersion) {
				Result(name, fileVersionInfo.FileVersion, Test.Passed, "(file version of " + System.IO.Path.GetFileName(filePath) + ")");
			} else {
				Result(name, fileVersionInfo.FileVersion, Test.Failed, "(wrong file version of " + System.IO.Path.GetFileName(filePath) + "). " + failureMessage);  
			}

		}
		
		public void FileContent(string name, string filePath, string regularExpression, string expectedValue, string failureMessage) {
			// A missing file logs Failed with an empty value and returns before any read.
			if (!System.IO.File.Exists(filePath)) {
				Result(name, "", Test.Failed,  "(file " + filePath + " is missing). " + failureMessage);  
				return;
			}
			string fileContent = IO.FileUtils.FileContent(filePath);
			string parsedValue = TextUtils.RegEx(fileContent, regularExpression);
			// Ordinal string equality, so a difference in whitespace or case fails the check.
			if (parsedValue == expectedValue) {
				Result(name, parsedValue, Test.Passed, "(parsed content of file " + System.IO.Path.GetFileName(filePath) + ")");
			} else {
				Result(name, parsedValue, Test.Failed, "(expected value '" + expectedValue + "' in file "  + System.IO.Path.GetFileName(filePath) + "). " + failureMessage);  
			}	
		}
		
		public void RegistryValue(string name, string registryKey, string expectedValue, string failureMessage) {
			// The path must start with HKLM, HKCU, HKCR or HKCC, the only hive names mapped below.
			string[] registryNodes = registryKey.Split(new char[] { '\\' });
			Microsoft.Win32.RegistryKey rootRegistryKey = null;
			switch (registryNodes[0]) {
				case "HKLM" :
					rootRegistryKey = Microsoft.Win32.Registry.LocalMachine;
					break;
				case "HKCU" :
					rootRegistryKey = Microsoft.Win32.Registry.CurrentUser;
					break;
				case "HKCR" :
					rootRegistryKey = Microsoft.Win32.Registry.ClassesRoot;
					break;
				case "HKCC" :
					rootRegistryKey = Microsoft.Win32.Registry.CurrentConfig;
					break;
			}	
			string branch = "";
			// The middle segments form the subkey path and the last one is the value name. For
			// example, HKLM\SOFTWARE\Calbelia\Khal\Flags opens LocalMachine\SOFTWARE\Calbelia\Khal
			// and reads "Flags".
			for (int i = 1;  i < registryNodes.Length - 1; i++) {
				branch  += (branch == "" ? "" : "\\") + registryNodes[i];
			}
			string key = registryNodes[registryNodes.Length-1];

			// read value
			Microsoft.Win32.RegistryKey branchRegistryKey = rootRegistryKey.OpenSubKey(branch);
			// A missing branch is reported apart from a missing value, and the check stops here.
			if (branchRegistryKey == null) {
				Result(name, "missing", Log.Test.Failed,  "(registry branch " + registryNodes[0] + "\\" + branch + " is missing). " + failureMessage);  
				return;
			}
			object val = branchRegistryKey.GetValue(key); 
			// A missing value is logged as Failed, with the failure message appended.
			if (val == null) {
				Result(name, "missing", Log.Test.Failed,  "(registry key " + registryKey + " is missing). " + failureMessage);  
			} else if (val.ToString() == expectedValue) {
				Result(name, val.ToString(), Log.Test.Passed,  "(registry key " + registryKey + ")");  
			} else {
				Result(name, val.ToString(), Log.Test.Failed,  "(expect value '" + expectedValue + "' in registry key Registry value " + registryKey + "). " + failureMessage);  
			}	
		}
		
		/// <summary>
		/// Checks whether a key exists, not a value. The expected flag decides which of present or
		/// absent counts as Passed.
		/// </summary>
		public void RegistryBranch(string name, string registryBranch, bool expected, string failureMessage) {
			string[] registryNodes = registryBranch.Split(new char[] { '\\' });
			Microsoft.Win32.RegistryKey rootRegistryKey = null;
			switch (registryNodes[0]) {
				case "HKLM" :
					rootRegistryKey = Microsoft.Win32.Registry.LocalMachine;
					break;
				case "HKCU" :
					rootRegistryKey = Microsoft.Win32.Registry.CurrentUser;
					break;
				case "HKCR" :
					rootRegistryKey = Microsoft.Win32.Registry.ClassesRoot;
					break;
				case "HKCC" :
					rootRegistryKey = Microsoft.Win32.Registry.CurrentConfig;
					break;
			}	
			string clientBranch = "";
			// Unlike RegistryValue, every segment after the hive belongs to the subkey path,
			// including the last one.
			for (int i = 1;  i < registryNodes.Length; i++) {
				clientBranch  += (clientBranch == "" ? "" : "\\") + registryNodes[i];
			}

			Microsoft.Win32.RegistryKey clientRegistryKey = rootRegistryKey.OpenSubKey(clientBranch);
			if (clientRegistryKey == null) {
				if (expected) {
					Result(name, "absent", Log.Test.Failed,  "(Registry branch " + registryBranch + " is missing). " + failureMessage);  
				} else {
					Result(name, "absent", Log.Test. Passed, "(Registry branch " + registryBranch + ")"); 
				}
			} else {
				if (expected) {
				Result(name, "present", Log.Test. Passed, "(Registry branch " + registryBranch + ")"); 
				} else {
						Result(name, "present", Log.Test.Failed,  "(Registry branch " + registryBranch + " is not expected). " + failureMessage);
				} 
			}
		}

		/// <summary>
		/// Elapsed subtracts the time baseline, and IncrementalMemory and IncrementalWorkingSet
		/// subtract the memory baselines; TotalMemory and TotalWorkingSet ignore them.
		/// </summary>
		public void Reset() {
			m_startDate = m_time.ConvertToSeconds(m_time.CurrentTime);
			m_memoryUsed = m_garbageCollector.CurrentSizeInKiloBytes;
			m_workingSetUsed = m_workingSet.CurrentSizeInKiloBytes;
		}

		public void Elapsed(string variableName, string description) {
			// Current time minus the last Reset, in seconds.
			double elapsed = m_time.ConvertToSeconds(m_time.CurrentTime)-m_startDate;
			string result = DurationFormatted(elapsed);
			Value(variableName, result, "", description);
		}

		public void IncrementalMemory(string variableName, string description) {
			double elapsed = m_garbageCollector.CurrentSizeInKiloBytes - m_memoryUsed;
			string result = MemoryFormatted(elapsed);
			Value(variableName, result, "", description);
		
		}
		
		public void TotalMemory(string variableName, string description) {
			double elapsed = m_garbageCollector.CurrentSizeInKiloBytes;
			string result = MemoryFormatted(elapsed);
			Value(variableName, result, "", description);
		
		}

		public void IncrementalWorkingSet(string variableName, string description) {
			double memory = m_workingSet.CurrentSizeInKiloBytes - m_workingSetUsed;
			string result = MemoryFormatted(memory);
			Value(variableName, result, "", description);
		
		}

		public void TotalWorkingSet(string variableName, string description) {
			double memory = m_workingSet.CurrentSizeInKiloBytes;
			string result = MemoryFormatted(memory);
			Value(variableName, result, "", description);
		
		}


		/// <summary>
		/// Three decimals, right-aligned in 10 characters, then the unit, padded to 20. For
		/// example, 1234.5 becomes "  1234.500 kbytes" plus three spaces. The decimal separator
		/// follows the current culture.
		/// </summary>
		string MemoryFormatted(double memory) {
			return String.Format("{0} kbytes", String.Format("{0:0.000}", memory).PadLeft(10)).PadRight(20);
		}

		/// <summary>
		/// Same layout as MemoryFormatted. For example, 2.5 becomes "     2.500 seconds" padded to
		/// 20 characters.
		/// </summary>
		string DurationFormatted(double duration) {
			return String.Format("{0} seconds", String.Format("{0:0.000}", duration).PadLeft(10)).PadRight(20);
		}
	}
}
