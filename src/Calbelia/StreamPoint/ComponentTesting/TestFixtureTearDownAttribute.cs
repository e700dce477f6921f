/*
 * Marks the method run once after a fixture's tests: methods only, once, not inherited.
 */
using System;

namespace Calbelia.StreamPoint.ComponentTesting {
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=false, Inherited=false)]
	public class TestFixtureTearDownAttribute : Attribute {
		public TestFixtureTearDownAttribute() {
		}
	}
}
