using System;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>Documents a precondition of a member, as an expression in C#.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public sealed class PreAttribute : Attribute
	{
		private string m_expression;
		public PreAttribute(string expression) { m_expression = expression; }
		public string Expression { get { return m_expression; } }
	}

	/// <summary>Documents a postcondition of a member, as an expression in C#.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public sealed class PostAttribute : Attribute
	{
		private string m_expression;
		public PostAttribute(string expression) { m_expression = expression; }
		public string Expression { get { return m_expression; } }
	}

	/// <summary>Documents an invariant of a type, as an expression in C#.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public sealed class InvariantAttribute : Attribute
	{
		private string m_expression;
		public InvariantAttribute(string expression) { m_expression = expression; }
		public string Expression { get { return m_expression; } }
	}

	/// <summary>Documents who owns (and disposes) an object handed over.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public sealed class Ownership : Attribute
	{
	}
}
