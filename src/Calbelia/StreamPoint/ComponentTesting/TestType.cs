namespace Calbelia.StreamPoint.ComponentTesting {
	/// <summary>
	/// The plans a test belongs to: functional (performance) tests, validation of this machine's
	/// configuration, and interface tests.
	/// </summary>
	public enum TestType {
		Functional,
		Validation,
		Interface
	}
}
