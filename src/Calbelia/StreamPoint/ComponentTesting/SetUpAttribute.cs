/*
 * Marks the per-test setup method: methods only, once each, not inherited.
 */
using System;

namespace Calbelia.StreamPoint.ComponentTesting {
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=false, Inherited=false)]
	public class SetUpAttribute : Attribute {
		public SetUpAttribute() {
		}
	}
}
