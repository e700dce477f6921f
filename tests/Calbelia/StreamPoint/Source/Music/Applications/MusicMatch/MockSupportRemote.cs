/*
 * Stands in for ISupportRemote in tests, following the same pattern as the director mock. Each
 * method runs an optional test-supplied callback, then records an ExecutionStep with its arguments
 * via AddExecutionStep. RetrieveData returns the callback's string, or null without one, and
 * records it alongside the handle. Window arguments are passed through and recorded as given; no
 * window is created.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using Calbelia.Testing;
#endregion

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
  
public class MockSupportRemote : AbstractMock, ISupportRemote
{
	#region Methods

	#region Delegate Declarations

	/// <summary>
	/// Callback types mirror the ISupportRemote signatures; only RetrieveDataIntDelegate returns a
	/// value.
	/// </summary>
	public delegate void AsyncCommandIWin32WindowIntDelegate(System.Windows.Forms.IWin32Window hSrc, int cmd);

	public delegate void AsyncCommandWithDataIWin32WindowIntStringDelegate(System.Windows.Forms.IWin32Window hSrc, int cmd, string data);

	public delegate void DisposeDelegate();

	public delegate void RegisterInteropWindowIWin32WindowDelegate(System.Windows.Forms.IWin32Window hWnd);

	public delegate string RetrieveDataIntDelegate(int hData);

	#endregion

	#region Delegate Declarations

	/// <summary>
	/// All start null, so the mock only records calls until a test sets a callback property.
	/// </summary>
	private DisposeDelegate disposeCallBack_ = null;
	private RegisterInteropWindowIWin32WindowDelegate registerInteropWindowIWin32WindowCallBack_ = null;
	private AsyncCommandIWin32WindowIntDelegate asyncCommandIWin32WindowIntCallBack_ = null;
	private AsyncCommandWithDataIWin32WindowIntStringDelegate asyncCommandWithDataIWin32WindowIntStringCallBack_ = null;
	private RetrieveDataIntDelegate retrieveDataIntCallBack_ = null;

	#endregion

	#region Constructors

	public MockSupportRemote()
	{
	}

	#endregion

	#region Delegate Properties

	public DisposeDelegate DisposeCallBack{ set { disposeCallBack_ = value; } }
	public RegisterInteropWindowIWin32WindowDelegate RegisterInteropWindowIWin32WindowCallBack{ set { registerInteropWindowIWin32WindowCallBack_ = value; } }
	public AsyncCommandIWin32WindowIntDelegate AsyncCommandIWin32WindowIntCallBack{ set { asyncCommandIWin32WindowIntCallBack_ = value; } }
	public AsyncCommandWithDataIWin32WindowIntStringDelegate AsyncCommandWithDataIWin32WindowIntStringCallBack{ set { asyncCommandWithDataIWin32WindowIntStringCallBack_ = value; } }
	public RetrieveDataIntDelegate RetrieveDataIntCallBack{ set { retrieveDataIntCallBack_ = value; } }

	#endregion

	#region ISupportRemote Members

	public void Dispose()
	{
		// Call delegate if they exist
		if (disposeCallBack_ != null)
		{
			 disposeCallBack_();
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("Dispose"));
	}

	/// <summary>
	/// A null hWnd is handed to the callback and recorded as is, with no check.
	/// </summary>
	public void RegisterInteropWindow(System.Windows.Forms.IWin32Window hWnd)
	{
		// Call delegate if they exist
		if (registerInteropWindowIWin32WindowCallBack_ != null)
		{
			 registerInteropWindowIWin32WindowCallBack_(hWnd);
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("RegisterInteropWindow", hWnd));
	}

	/// <summary>
	/// Callback first, then the record: a throwing callback propagates and leaves no step for this
	/// call.
	/// </summary>
	public void AsyncCommand(System.Windows.Forms.IWin32Window hSrc, int cmd)
	{
		// Call delegate if they exist
		if (asyncCommandIWin32WindowIntCallBack_ != null)
		{
			 asyncCommandIWin32WindowIntCallBack_(hSrc, cmd);
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("AsyncCommand", hSrc, cmd));
	}

	/// <summary>
	/// Recorded as "AsyncCommandWithData" with three arguments, so tests can tell it apart from
	/// AsyncCommand.
	/// </summary>
	public void AsyncCommandWithData(System.Windows.Forms.IWin32Window hSrc, int cmd, string data)
	{
		// Call delegate if they exist
		if (asyncCommandWithDataIWin32WindowIntStringCallBack_ != null)
		{
			 asyncCommandWithDataIWin32WindowIntStringCallBack_(hSrc, cmd, data);
		}

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("AsyncCommandWithData", hSrc, cmd, data));
	}

	public string RetrieveData(int hData)
	{
		// For example, an unconfigured RetrieveData(7) returns null and records {7} with result
		// null.
		string ret_ = retrieveDataIntCallBack_ == null ? null: retrieveDataIntCallBack_(hData);

		// Add Execution Step
		AddExecutionStep(new ExecutionStep("RetrieveData", new object[] { hData }, ret_));

		return ret_;
	}

	#region Property Accessors

	/// <summary>
	/// Always empty, with no callback hook and no step recorded, so tests can neither vary it nor
	/// observe reads of it.
	/// </summary>
	public String InteropWindowMessage
	{
		get { return string.Empty; }
	}
	#endregion

	#endregion

	#endregion
}
}
