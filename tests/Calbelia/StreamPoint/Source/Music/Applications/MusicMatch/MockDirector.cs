/*
 * Stands in for IDirector in tests. Each interface method first runs an optional callback that a
 * test set through a write-only property. It then records an ExecutionStep naming the call and its
 * arguments, through the AddExecutionStep inherited from AbstractMock. The two Get overloads
 * return whatever their callback returns, or null when none is set, and record that value with the
 * arguments. The eight IDirector events are backed by private delegate fields, and public Raise
 * methods let a test fire any of them, so code under test can be driven both by calls in and by
 * events out.
 */
#region Using Directives
using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
#endregion

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{

/// <summary>
/// Holds no state beyond callbacks and event handlers; each method reads its callback field at call
/// time, so a test must set callbacks before exercising the code.
/// </summary>
public class MockDirector : AbstractMock, IDirector
{
	#region Methods

	#region Delegate Declarations

	/// <summary>
	/// One delegate type per IDirector method signature; the name encodes the parameter types, and
	/// the Get delegates return the string the matching Get hands back.
	/// </summary>
	public delegate void DisposeDelegate();

	public delegate string GetIntIntDelegate(int cmd, int timeout);

	public delegate string GetIntStringIntDelegate(int cmd, string data, int timeout);

	public delegate void PostIntDelegate(int cmd);

	public delegate void PostIntStringDelegate(int cmd, string data);

	public delegate void RegisterDelegate();

	public delegate void SendIntStringIntDelegate(int cmd, string data, int timeout);

	#endregion

	#region Delegate Declarations

	/// <summary>
	/// Every callback starts null, so an unconfigured mock only records calls and its Get overloads
	/// yield null.
	/// </summary>
	private DisposeDelegate disposeCallBack_ = null;
	private RegisterDelegate registerCallBack_ = null;
	private PostIntDelegate postIntCallBack_ = null;
	private PostIntStringDelegate postIntStringCallBack_ = null;
	private SendIntStringIntDelegate sendIntStringIntCallBack_ = null;
	private GetIntIntDelegate getIntIntCallBack_ = null;
	private GetIntStringIntDelegate getIntStringIntCallBack_ = null;

	#endregion

	#region Constructors

	public MockDirector()
	{
	}

	#endregion

	#region Delegate Properties

	/// <summary>
	/// Setters only: a callback can be replaced, or cleared with null, at any time but never read
	/// back.
	/// </summary>
	public DisposeDelegate DisposeCallBack{ set { disposeCallBack_ = value; } }
	public RegisterDelegate RegisterCallBack{ set { registerCallBack_ = value; } }
	public PostIntDelegate PostIntCallBack{ set { postIntCallBack_ = value; } }
	public PostIntStringDelegate PostIntStringCallBack{ set { postIntStringCallBack_ = value; } }
	public SendIntStringIntDelegate SendIntStringIntCallBack{ set { sendIntStringIntCallBack_ = value; } }
	public GetIntIntDelegate GetIntIntCallBack{ set { getIntIntCallBack_ = value; } }
	public GetIntStringIntDelegate GetIntStringIntCallBack{ set { getIntStringIntCallBack_ = value; } }

	#endregion

	#region IDirector Members

	/// <summary>
	/// Dispose releases nothing beyond running the callback and recording; repeated calls each add
	/// one more step.
	/// </summary>
	public void Dispose()
	{
		// Call delegate if they exist
		if (disposeCallBack_ != null)
		{
			 // The callback runs before the step is recorded, so if it throws, the exception
			 // reaches the caller and no step is added for that call.
			 disposeCallBack_();
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Dispose"));
	}

	public void Register()
	{
		// Call delegate if they exist
		if (registerCallBack_ != null)
		{
			 registerCallBack_();
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Register"));
	}

	/// <summary>
	/// Both Post overloads record under the same name "Post" and differ only in argument count,
	/// e.g. Post(5) records one argument and Post(5, "x") two.
	/// </summary>
	public void Post(int  cmd)
	{
		// Call delegate if they exist
		if (postIntCallBack_ != null)
		{
			 postIntCallBack_(cmd);
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Post", cmd));
	}

	public void Post(int  cmd, string data)
	{
		// Call delegate if they exist
		if (postIntStringCallBack_ != null)
		{
			 postIntStringCallBack_(cmd, data);
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Post", cmd, data));
	}

	/// <summary>
	/// Send returns nothing and performs no waiting; the timeout is only handed to the callback and
	/// stored in the step.
	/// </summary>
	public void Send(int  cmd, string data, int  timeout)
	{
		// Call delegate if they exist
		if (sendIntStringIntCallBack_ != null)
		{
			 sendIntStringIntCallBack_(cmd, data, timeout);
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Send", cmd, data, timeout));
	}

	public string Get(int  cmd, int  timeout)
	{
		// With no callback ret_ is null; e.g. an unconfigured Get(3, 1000) returns null and
		// records arguments {3, 1000} with result null.
		string ret_ = getIntIntCallBack_ == null ? null: getIntIntCallBack_(cmd, timeout);

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Get", new object[] { cmd, timeout }, ret_));

		return ret_;
	}

	public string Get(int  cmd, string data, int  timeout)
	{
		// Same pattern as the two-argument Get but with its own callback; setting
		// GetIntIntCallBack has no effect on this overload.
		string ret_ = getIntStringIntCallBack_ == null ? null: getIntStringIntCallBack_(cmd, data, timeout);

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Get", new object[] { cmd, data, timeout }, ret_));

		return ret_;
	}

	#endregion

	#region Events Declaration

	/// <summary>
	/// Backing fields for the custom add/remove accessors below; null means no subscriber is
	/// attached.
	/// </summary>
	private EventHandler playing_;
	private StreamingEventHandler streaming_;
	private EventHandler paused_;
	private EventHandler stopped_;
	private EventHandler finished_;
	private ErrorEventHandler error_;
	private EventHandler launched_;
	private EventHandler closed_;

	#endregion

	#region Event Raisers

	/// <summary>
	/// Raisers record no execution step and do nothing when no handler is attached; sender and e
	/// pass through unchanged, so the test chooses what subscribers see.
	/// </summary>
	public void RaisePlaying(object sender, EventArgs e)
	{
		if (playing_ != null)
		{
			 playing_(sender, e);
		}
	}
	public void RaiseStreaming(object sender, StreamingEventArgs e)
	{
		if (streaming_ != null)
		{
			 streaming_(sender, e);
		}
	}
	public void RaisePaused(object sender, EventArgs e)
	{
		if (paused_ != null)
		{
			 paused_(sender, e);
		}
	}
	public void RaiseStopped(object sender, EventArgs e)
	{
		if (stopped_ != null)
		{
			 stopped_(sender, e);
		}
	}
	public void RaiseFinished(object sender, EventArgs e)
	{
		if (finished_ != null)
		{
			 finished_(sender, e);
		}
	}
	public void RaiseError(object sender, ErrorEventArgs e)
	{
		if (error_ != null)
		{
			 error_(sender, e);
		}
	}
	public void RaiseLaunched(object sender, EventArgs e)
	{
		if (launched_ != null)
		{
			 launched_(sender, e);
		}
	}
	public void RaiseClosed(object sender, EventArgs e)
	{
		if (closed_ != null)
		{
			 closed_(sender, e);
		}
	}

	#endregion

	#region IDirector Events

	public event EventHandler Playing
	{
		// Adding and removing lock on this instance, so concurrent subscriptions cannot lose a
		// handler while the combined delegate is rebuilt.
		add { lock(this) { playing_ += value; } }
		remove { lock(this) { playing_ -= value; } }
	}
	public event StreamingEventHandler Streaming
	{
		add { lock(this) { streaming_ += value; } }
		remove { lock(this) { streaming_ -= value; } }
	}
	public event EventHandler Paused
	{
		add { lock(this) { paused_ += value; } }
		remove { lock(this) { paused_ -= value; } }
	}
	public event EventHandler Stopped
	{
		add { lock(this) { stopped_ += value; } }
		remove { lock(this) { stopped_ -= value; } }
	}
	public event EventHandler Finished
	{
		add { lock(this) { finished_ += value; } }
		remove { lock(this) { finished_ -= value; } }
	}
	public event ErrorEventHandler Error
	{
		add { lock(this) { error_ += value; } }
		remove { lock(this) { error_ -= value; } }
	}
	public event EventHandler Launched
	{
		add { lock(this) { launched_ += value; } }
		remove { lock(this) { launched_ -= value; } }
	}
	public event EventHandler Closed
	{
		add { lock(this) { closed_ += value; } }
		remove { lock(this) { closed_ -= value; } }
	}

	#endregion

	#endregion
}
}
