/*
 * Builds the C# source text of a mock class that derives from AbstractMock and implements the
 * given type. Events become plain events, and each property gets a backing field whose getter
 * records a get_ step and whose setter only stores. Each ordinary method gets a delegate type, a
 * settable callback and a body that calls the callback if it is set and records a step with its
 * arguments. TypeName spells every reflected type as source.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Calbelia.Testing
{
	/// <summary>
	/// Writes the C# source of a mock of an interface in the style of the hand-written mocks:
	/// a callback per method, primed property values, and an execution step per call or read.
	/// </summary>
	public class MockGenerator
	{
		public string GenerateMockFor(Type type)
		{
			// An interface named IPlayer gives MockPlayer; any other name keeps its spelling after
			// Mock.
			string name = "Mock" + (type.IsInterface && type.Name.StartsWith("I") ? type.Name.Substring(1) : type.Name);
			StringBuilder code = new StringBuilder();
			code.AppendFormat("namespace {0}\n{{\n\tpublic class {1} : Calbelia.Testing.AbstractMock, {2}\n\t{{\n", type.Namespace, name, TypeName(type));
			foreach (EventInfo e in type.GetEvents())
				code.AppendFormat("\t\tpublic event {0} {1};\n", TypeName(e.EventHandlerType), e.Name);
			foreach (PropertyInfo p in type.GetProperties())
			{
				// The property's first letter is lowered and an underscore is added, so Volume
				// gives the field volume_.
				string field = Char.ToLower(p.Name[0]) + p.Name.Substring(1) + "_";
				code.AppendFormat("\t\tprivate {0} {1};\n\t\tpublic {0} {2}\n\t\t{{\n", TypeName(p.PropertyType), field, p.Name);
				code.AppendFormat("\t\t\tget {{ AddExecutionStep(new Calbelia.Testing.ExecutionStep(\"get_{0}\", {1})); return {1}; }}\n", p.Name, field);
				code.AppendFormat("\t\t\tset {{ {0} = value; }}\n\t\t}}\n", field);
			}
			// IsSpecialName leaves out property accessors and event add/remove methods, which the
			// loops above already cover.
			foreach (MethodInfo m in type.GetMethods().Where(m => !m.IsSpecialName))
			{
				ParameterInfo[] parameters = m.GetParameters();
				string signature = string.Join(", ", parameters.Select(p => TypeName(p.ParameterType) + " " + p.Name));
				string arguments = string.Join(", ", parameters.Select(p => p.Name));
				// Parameter type names are appended so overloads get distinct delegates and
				// fields: Next(int, int) gives NextInt32Int32, and the & of a by-ref type name is
				// trimmed.
				string stem = m.Name + string.Concat(parameters.Select(p => p.ParameterType.Name.TrimEnd('&')));
				string callback = stem + "CallBack", field = Char.ToLower(stem[0]) + stem.Substring(1) + "CallBack_";
				string returnType = m.ReturnType == typeof(void) ? "void" : TypeName(m.ReturnType);
				code.AppendFormat("\t\tpublic delegate {0} {1}Delegate({2});\n", returnType, stem, signature);
				code.AppendFormat("\t\tprivate {0}Delegate {2};\n\t\tpublic {0}Delegate {1}\n\t\t{{\n\t\t\tset {{ {2} = value; }}\n\t\t}}\n", stem, callback, field);
				code.AppendFormat("\t\tpublic {0} {1}({2})\n\t\t{{\n", returnType, m.Name, signature);
				if (m.ReturnType == typeof(void))
				{
					code.AppendFormat("\t\t\tif ({0} != null) {0}({1});\n", field, arguments);
					code.AppendFormat("\t\t\tAddExecutionStep(new Calbelia.Testing.ExecutionStep(\"{0}\", new object[] {{ {1} }}));\n", m.Name, arguments);
				}
				else
				{
					// Without a callback, a non-void method returns the default of its type, such
					// as 0 or null.
					code.AppendFormat("\t\t\t{0} result = {1} == null ? default({0}) : {1}({2});\n", returnType, field, arguments);
					code.AppendFormat("\t\t\tAddExecutionStep(new Calbelia.Testing.ExecutionStep(\"{0}\", new object[] {{ {1} }}, result));\n\t\t\treturn result;\n", m.Name, arguments);
				}
				code.Append("\t\t}\n");
			}
			code.Append("\t}\n}\n");
			return code.ToString();
		}

		private static string TypeName(Type type)
		{
			// By-ref types are spelled as their element type and arrays as their element plus [],
			// while a generic such as List<int> is cut at the backtick and its arguments are
			// spelled recursively.
			if (type.IsByRef)
				return TypeName(type.GetElementType());
			if (type.IsArray)
				return TypeName(type.GetElementType()) + "[]";
			if (!type.IsGenericType)
				return type.FullName ?? type.Name;
			string name = type.GetGenericTypeDefinition().FullName;
			return name.Substring(0, name.IndexOf('`')) + "<" + string.Join(", ", type.GetGenericArguments().Select(TypeName)) + ">";
		}
	}
}
