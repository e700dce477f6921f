using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Calbelia.Runtime
{
	/// <summary>
	/// An object of an interface (or MarshalByRefObject class) that does nothing: methods return
	/// the default of their type; recursive, interface and class results are null objects in turn.
	/// </summary>
	public sealed class NullObject : RealProxy
	{
		private readonly bool m_recursive;

		private NullObject(Type type, bool recursive) : base(type)
		{
			m_recursive = recursive;
		}

		public static object ForType(Type type)
		{
			return ForType(type, false);
		}

		public static object ForType(Type type, bool recursive)
		{
			if (!type.IsInterface && !typeof(MarshalByRefObject).IsAssignableFrom(type))
				throw new ArgumentException(string.Format("{0} is neither an interface nor a MarshalByRefObject", type), "type");
			return new NullObject(type, recursive).GetTransparentProxy();
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			MethodInfo method = call.MethodBase as MethodInfo;
			Type type = method == null ? typeof(void) : method.ReturnType;
			object value = null;
			if (type.IsValueType && type != typeof(void))
				value = Activator.CreateInstance(type);
			else if (m_recursive && (type.IsInterface || typeof(MarshalByRefObject).IsAssignableFrom(type)))
				value = ForType(type, true);
			return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
		}
	}
}
