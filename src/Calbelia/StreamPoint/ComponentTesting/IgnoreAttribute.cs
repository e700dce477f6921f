/*
 * Attribute allowed once on a method or class that carries a free-text Reason string.
 */
using System;

namespace Calbelia.StreamPoint.ComponentTesting {
	[AttributeUsage(AttributeTargets.Method|AttributeTargets.Class,AllowMultiple=false)]
	public class IgnoreAttribute : Attribute {
		public string Reason;
		public IgnoreAttribute(string reason) {
			Reason = reason;
		}
	}
}
