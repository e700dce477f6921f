using System;

namespace Calbelia
{
	/// <summary>
	/// Delegate types shared by the program, and a helper to call one asynchronously.
	/// </summary>
	public sealed class Delegates
	{
		private Delegates() {}

		public delegate void Void();

		public delegate void ObjectHandler(object value);

		public delegate object ProcessHandler(params object[] args);

		/// <summary>A remote event: its id, the object that raised it and its arguments.</summary>
		public delegate void RemoteEvent(int id, object sender, EventArgs args);

		/// <summary>Calls the delegate on a thread of the pool and ends the call there.</summary>
		public static void AsyncInvoke(Void method)
		{
			method.BeginInvoke(new AsyncCallback(Done), null);
		}

		/// <summary>Ends an asynchronous call of a delegate, as its callback.</summary>
		public static void Done(IAsyncResult result)
		{
			System.Runtime.Remoting.Messaging.AsyncResult asyncResult = result as System.Runtime.Remoting.Messaging.AsyncResult;
			if (asyncResult == null)
				return;
			try
			{
				asyncResult.AsyncDelegate.GetType().GetMethod("EndInvoke").Invoke(asyncResult.AsyncDelegate, new object[] { result });
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				new Calbelia.Diagnostics.Log.Log().Error(e.InnerException);
			}
		}
	}
}
