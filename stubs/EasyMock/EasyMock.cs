// Stand-in for EasyMock.NET 2.2 (the record/replay mock library of the first commit's music engine
// fixtures): the members those fixtures call. A control makes a mock of an interface; calls made
// in record mode are expectations, SetReturnValue gives the last one its result (and how many
// times it may be answered), SetDefaultReturnValue answers any further call of that method;
// Activate replays, Reset records anew.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace EasyMockNET
{
	public interface IMockControl
	{
		object GetMock();
		void Activate();
		void Reset();
		void SetReturnValue(object value);
		void SetReturnValue(object value, int count);
		void SetDefaultReturnValue(object value);
	}

	public sealed class EasyMock
	{
		private EasyMock() {}

		public static IMockControl ControlFor(Type type)
		{
			return new MockControl(type);
		}
	}

	internal sealed class MockControl : RealProxy, IMockControl
	{
		private sealed class Expectation
		{
			public MethodBase Method;
			public object[] Arguments;
			public object Value;
			public int Count = 1;
		}

		private readonly ArrayList m_expectations = new ArrayList();
		private readonly Hashtable m_defaults = new Hashtable();
		private Expectation m_last;
		private bool m_replay;

		public MockControl(Type type) : base(type) {}

		public object GetMock()
		{
			return GetTransparentProxy();
		}

		public void Activate()
		{
			m_replay = true;
		}

		public void Reset()
		{
			m_expectations.Clear();
			m_defaults.Clear();
			m_last = null;
			m_replay = false;
		}

		public void SetReturnValue(object value)
		{
			SetReturnValue(value, 1);
		}

		public void SetReturnValue(object value, int count)
		{
			RequireRecordedCall();
			m_last.Value = value;
			m_last.Count = count;
		}

		public void SetDefaultReturnValue(object value)
		{
			RequireRecordedCall();
			m_expectations.Remove(m_last);
			m_defaults[m_last.Method] = value;
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			if (!m_replay)
			{
				m_last = new Expectation();
				m_last.Method = call.MethodBase;
				m_last.Arguments = call.Args;
				m_expectations.Add(m_last);
				return new ReturnMessage(DefaultOf(call.MethodBase), null, 0, call.LogicalCallContext, call);
			}
			foreach (Expectation expectation in m_expectations)
			{
				if (expectation.Count > 0 && expectation.Method == call.MethodBase && SameArguments(expectation.Arguments, call.Args))
				{
					expectation.Count--;
					return new ReturnMessage(expectation.Value, null, 0, call.LogicalCallContext, call);
				}
			}
			if (m_defaults.ContainsKey(call.MethodBase))
				return new ReturnMessage(m_defaults[call.MethodBase], null, 0, call.LogicalCallContext, call);
			return new ReturnMessage(new InvalidOperationException(string.Format("Unexpected call {0}({1})", call.MethodName, string.Join(", ", Array.ConvertAll(call.Args, a => a == null ? "null" : a.ToString())))), call);
		}

		private void RequireRecordedCall()
		{
			if (m_replay || m_last == null)
				throw new InvalidOperationException("No call recorded");
		}

		private static bool SameArguments(object[] expected, object[] actual)
		{
			if (expected.Length != actual.Length)
				return false;
			for (int i = 0; i < expected.Length; i++)
				if (!object.Equals(expected[i], actual[i]))
					return false;
			return true;
		}

		private static object DefaultOf(MethodBase method)
		{
			Type type = ((MethodInfo)method).ReturnType;
			return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
		}
	}
}
