/*
 * Marks a test method with its type and a description; allowed once per method.
 */
using System;

namespace Calbelia.StreamPoint.ComponentTesting {
	[AttributeUsage(AttributeTargets.Method,AllowMultiple=false)]
	public class TestAttribute : Attribute {
		public string Description;
		TestType m_testType;
		/// <summary>
		/// Both values are fixed at construction; Type exposes the stored test type read-only.
		/// </summary>
		public TestAttribute(TestType testType, string description) {
			Description = description;
			m_testType = testType;
		}
		public TestType Type { get { return m_testType; } }
	}
}
