using System;

namespace Calbelia.Runtime
{
	// The types that 009's NullObject fixtures proxy (PerformanceTests holds Class, their
	// hand-written null object): an interface with a member of each kind of return.
	public enum AnEnum
	{
		E1,
		E2
	}

	public struct ACustomValueType
	{
		public int Value;
	}

	public interface IInterface
	{
		void VoidMethod();
		IInterface InterfaceMethod();
		AnEnum EnumMethod();
		DateTime ValueTypeMethod();
		ACustomValueType CustomValueTypeMethod();
		int Property { get; }
		bool SimpleTypeMethod();
		Class ClassMethod();
		void ParameterFullMethod(IInterface anInterface, AnEnum anEnum, DateTime aValue, int anInt, Class aClass);
	}
}
