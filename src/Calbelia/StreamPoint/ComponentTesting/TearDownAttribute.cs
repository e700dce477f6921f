/*
 * Marks the per-test teardown method: methods only, once each, not inherited.
 */
using System;

namespace Calbelia.StreamPoint.ComponentTesting {
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=false, Inherited=false)]
	public class TearDownAttribute : Attribute {
		public TearDownAttribute() {
		}
	}
}
