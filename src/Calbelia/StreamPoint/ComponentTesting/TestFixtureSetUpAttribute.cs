/*
 * Marks the method run once before a fixture's tests: methods only, once, not inherited.
 */
using System;

namespace Calbelia.StreamPoint.ComponentTesting {
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=false, Inherited=false)]
	public class TestFixtureSetUpAttribute : Attribute {
		public TestFixtureSetUpAttribute() {
		}
	}
}
