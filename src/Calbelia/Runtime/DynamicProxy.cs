using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Calbelia.Runtime
{
	/// <summary>
	/// A proxy of an object (a <see cref="MarshalByRefObject"/> or an interface it implements):
	/// every call made through <see cref="Proxy"/> is first shown to <see cref="PreInvoke"/>, then
	/// run on the proxied object; calls made on the object itself pass by.
	/// </summary>
	public abstract class DynamicProxy : RealProxy
	{
		private object m_objectProxied;

		protected DynamicProxy(object objectProxied) : base(objectProxied.GetType())
		{
			m_objectProxied = objectProxied;
		}

		/// <summary>The transparent proxy to call instead of the object.</summary>
		public object Proxy
		{
			get { return GetTransparentProxy(); }
		}

		protected virtual void PreInvoke(object target, MethodInfo methodInfo, object[] args)
		{
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage) message;
			MethodInfo method = (MethodInfo) call.MethodBase;
			object[] args = call.Args;
			PreInvoke(m_objectProxied, method, args);
			try
			{
				object result = method.Invoke(m_objectProxied, args);
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
		}
	}
}
