/*
 * Creates and coordinates the prompts shown on the media remote. PromptManager builds a prompt
 * class from the prompt type and subtype, then orders display through m_pendingPrompts, a
 * Hashtable keyed by prompt Index: a new prompt waits on the PromptSemaphore of the prompt one
 * index lower, which NotifyCompletionOfPrompt sets. A caller blocks in WaitPromptAnswered until a
 * prompt's Process method turns the user's result string into an Answer and calls
 * NotifyPromptAnswered; page results instead move through RootMenus and open that page with
 * OpenItem. IRecord calls go to a dynamic proxy that stores method names and arguments while
 * recording.
 */
using System;
using System.Collections;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
    #region PromptManagerRecordDynamicProxy

    /// <summary>
    /// Wraps the object handed to it, here the PromptManager itself, and keeps an execution trace
    /// of the calls it sees; tracing is off until StartRecording, so calls made before that leave
    /// no entries.
    /// </summary>
    internal sealed class PromptManagerRecordDynamicProxy : Calbelia.Runtime.DynamicProxy, IRecord
    {
        #region Constructor - Destructor
        public PromptManagerRecordDynamicProxy(object objectProxied) : base(objectProxied)
        {
            m_trace       = new BaseExecutionTrace();
            m_enumerator  = m_trace.GetEnumerator();
            m_isRecording = false;
        }
        #endregion

        #region Methods - Overrides

        /// <summary>
        /// Method called before our call on objectProxied
        /// </summary>
        /// <param name="target">The target object.</param>
        /// <param name="methodInfo">The method info.</param>
        /// <param name="args">The arguments for the call.</param>
        protected override void PreInvoke(object target, System.Reflection.MethodInfo methodInfo, object[] args)
        {
            // Only the method name and its argument array are stored; with recording off the trace
            // is left unchanged, and entries made while on stay until the next StartRecording
            // clears them.
            if (m_isRecording == false) return;
            m_trace.Add(methodInfo.Name, args);
        }

        #endregion

        #region Properties

		/// <summary>
		/// Returns the wrapped object from the DynamicProxy base; PromptManager.MUT hands this
		/// value on.
		/// </summary>
		public Object MUT
		{
			get { return Proxy; }
		}

		public IBaseExecutionTrace Trace
		{
			get { return m_trace; }
		}

        #endregion

        #region Methods

        public void StartRecording()
        {
            // Clearing before recording starts means each session holds only the calls made since
            // this call, not those of an earlier session.
            m_trace.Clear();
            m_trace.GetEnumerator().Reset();
            m_isRecording = true;
        }

        /// <summary>
        /// Stops the record
        /// </summary>
        public void StopRecording()
        {
            // Stopping leaves the entries in place, so Trace can still be read after the recording
            // ends.
            m_isRecording = false;
        }

        #endregion

        #region Data Members

        IBaseExecutionTrace m_trace;
        IEnumerator         m_enumerator;
        bool                m_isRecording;

        #endregion
    }

    #endregion

    #region PromptManager

	/// <summary>
	/// Holds the prompt ordering state: m_pendingPrompts maps each prompt Index to its prompt,
	/// m_currentPrompt is the prompt last let through WaitUntilNoPromptDisplayed, and
	/// m_isTerminated records a shutdown; answers travel through each prompt's PromptAnsweredEvent
	/// and completion through its PromptSemaphore.
	/// </summary>
	internal sealed class PromptManager : MarshalByRefObject, IPromptManager, IRecord
    {
        #region Constructor - Destructor

        public PromptManager(IStreamPoint streamPoint, IMediaRemoteControl mediaRemoteControl)
		{
			m_streamPoint      = streamPoint;
			m_mediaRemoteControl = mediaRemoteControl;

			m_pendingPrompts   = new Hashtable();
			m_isTerminated     = false;
			// The proxy wraps this manager and the IRecord members below forward to it, so the
			// recorded trace belongs to this instance.
			m_proxy            = new PromptManagerRecordDynamicProxy(this);
		}

        #endregion

		#region Properties

		public IPrompt CurrentPrompt
		{
			get { return m_currentPrompt; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Each prompt gets this manager so its Process method can call back with answers and page
		/// changes. For PromptType.Pass the subtype picks the class; for the other types
		/// promptSubType is ignored, and Waiting, PCControlMode and NowPlaying are built without
		/// inlineMessage. For example, Pass with RetryCancel gives a PromptRetryCancel with
		/// m_nbMessageLines of 3.
		/// </summary>
		public IPrompt CreatePrompt( PromptType promptType, PromptSubType promptSubType, string title, string message, int timeout, bool isInterruptible, bool inlineMessage )
		{
			switch (promptType)
			{
				case PromptType.Pass:
				{
					switch (promptSubType)
					{
						case PromptSubType.Ok:
							return new PromptOk(this, title, message, timeout, isInterruptible, inlineMessage);
						case PromptSubType.RetrySongStopAll:
							return new PromptRetrySongStopAll(this, title, message, timeout, isInterruptible, inlineMessage);
						case PromptSubType.SkipSongRetrySongStopAll:
							return new PromptSkipSongRetrySongStopAll(this, title, message, timeout, isInterruptible, inlineMessage);
						case PromptSubType.RetryCancel:
							return new PromptRetryCancel(this, title, message, timeout, isInterruptible, inlineMessage);
						case PromptSubType.OkCancel:
							return new PromptOkCancel(this, title, message, timeout, isInterruptible, inlineMessage);
						case PromptSubType.Cancel:
							return new PromptCancel(this, title, message, timeout, isInterruptible, inlineMessage);
						case PromptSubType.RetryCancelSelectRoom:
							return new PromptRetryCancelSelectRoom(this, title, message, timeout, isInterruptible, inlineMessage);
						default:
							// A Pass prompt whose subtype is not listed above throws
							// NotImplementedException rather than returning null.
							throw new NotImplementedException("CreatePrompt");
					}
				}
				case PromptType.Notification:
					return new Notification(this, title, message, timeout, isInterruptible, inlineMessage);
				case PromptType.Waiting:
					return new Waiting(this, title, message, timeout, isInterruptible);
				case PromptType.PCControlMode:
					return new PCControlMode(this, title, message, timeout, isInterruptible);
				case PromptType.NowPlaying:
					return new NowPlaying(this, title, message, timeout, isInterruptible);
				default:
					// An unlisted prompt type throws the same way.
					throw new NotImplementedException("CreatePrompt");
			}
		}

		/// <summary>
		/// Blocks the calling thread with no time limit until the prompt's PromptAnsweredEvent is
		/// set, through NotifyPromptAnswered from a Process method, from NotifyPromptInterrupted or
		/// from ShutDown; the prompt is returned so the caller can read its Answer.
		/// </summary>
		public IPrompt WaitPromptAnswered(IPrompt prompt)
		{
			Log.MethodEntry(prompt);
			Log.Info("Wait till prompt has been answered");
			prompt.PromptAnsweredEvent.WaitOne();
			Log.Info("Prompt has been answered");
			Log.MethodExit();
			return prompt;
		}

		/// <summary>
		/// Callers set Answer before calling this, so the thread released in WaitPromptAnswered
		/// reads the final answer; the queue slot is released separately by
		/// NotifyCompletionOfPrompt.
		/// </summary>
		public void NotifyPromptAnswered(IPrompt prompt)
		{
			Log.MethodEntry(prompt);
			Log.Info("Notify prompt has been answered");
			prompt.PromptAnsweredEvent.Set();
			Log.MethodExit();
		}

		/// <summary>
		/// Lets a prompt through only after the prompt before it has completed. If the table is
		/// empty the prompt is added and the call returns at once. Otherwise, with prompt 5
		/// arriving while prompt 4 is queued: 5 is added, 4 is answered Interrupted if it is
		/// interruptible, this thread waits on 4's PromptSemaphore until
		/// NotifyCompletionOfPrompt(4) sets it, then 4 is removed and 5 becomes current. The
		/// predecessor is expected at Index minus one, and Hashtable.Add throws ArgumentException
		/// if the same Index is already queued.
		/// </summary>
		public IPrompt WaitUntilNoPromptDisplayed(IPrompt prompt)
		{
			Log.MethodEntry(prompt);
			bool addPromptInPendingPrompts;
			lock (m_pendingPrompts)
			{
				addPromptInPendingPrompts = m_pendingPrompts.Count>0;
			}
			if (addPromptInPendingPrompts)
			{
				lock (m_pendingPrompts)
				{
					Log.Info("Queue of prompts is not empty - Add prompt of index " + prompt.Index + " in the queue");
					m_pendingPrompts.Add(prompt.Index, prompt);
				}
				// Only an interruptible predecessor is cut short; a non-interruptible one keeps
				// running until its own answer and completion, and this thread waits the whole
				// time.
				if (((IPrompt) m_pendingPrompts[prompt.Index-1]).IsInterruptible)
				{
					Log.Info("Forced interruption of prompt of index " + (prompt.Index-1));
					NotifyPromptInterrupted((IPrompt) m_pendingPrompts[prompt.Index-1]);
				}
				Log.Info("Wait till prompt of index " + (prompt.Index-1) + " is over");
				((IPrompt) m_pendingPrompts[prompt.Index-1]).PromptSemaphore.WaitOne();
				lock (m_pendingPrompts)
				{
					Log.Info("Remove prompt of index " + (prompt.Index-1) + " from the queue");
					// The predecessor leaves the table only here, after its completion, so
					// NotifyCompletionOfPrompt can still find it by Index until then.
					m_pendingPrompts.Remove(prompt.Index-1);
				}
			}
			else
			{
				lock (m_pendingPrompts)
				{
					Log.Info("Queue of prompts is empty - Add prompt of index " + prompt.Index + " in the queue");
					m_pendingPrompts.Add(prompt.Index, prompt);
				}
			}
			// Set only after any wait, so CurrentPrompt and ShutDown refer to the prompt now
			// allowed to display, not one still queued.
			m_currentPrompt = prompt;
			Log.MethodExit();
			return prompt;
		}

		/// <summary>
		/// Clears CurrentPrompt if it is this prompt, then sets the PromptSemaphore of the table
		/// entry with the same Index, releasing a successor waiting in WaitUntilNoPromptDisplayed.
		/// The lookup is by Index, so the prompt must still be queued; its entry stays in the table
		/// until the successor removes it.
		/// </summary>
		public void NotifyCompletionOfPrompt(IPrompt prompt)
		{
			Log.MethodEntry(prompt);
			lock (m_pendingPrompts)
			{
				if (m_currentPrompt == prompt) m_currentPrompt = null;
				Log.Info("Notify completion of prompt of index " + prompt.Index);
				((IPrompt) m_pendingPrompts[prompt.Index]).PromptSemaphore.Set();
			}
			Log.MethodExit();
		}

		/// <summary>
		/// Set to true by ShutDown and back to false only by Reset.
		/// </summary>
		public bool IsTerminated
		{
			get { return m_isTerminated; }
		}

		/// <summary>
		/// ShutDown runs first so blocked threads are released with a Shutdown answer before the
		/// static PromptBase state is reset and IsTerminated goes back to false.
		/// </summary>
		public void Reset()
		{
			ShutDown();
			PromptBase.Reset();
			m_isTerminated = false;
		}

		/// <summary>
		/// Wakes threads blocked on prompts: the current prompt is answered Shutdown through its
		/// answered event, and each other queued prompt is answered Shutdown and completed, waking
		/// a successor waiting on it. NotifyCompletionOfPrompt takes the m_pendingPrompts lock
		/// again inside this loop, which works because a thread may re-enter a lock it already
		/// holds. Queued entries are left in the table.
		/// </summary>
		public void ShutDown()
		{
			Log.MethodEntry();
			m_isTerminated = true;
			if (m_currentPrompt!=null)
			{
				m_currentPrompt.Answer = PromptAnswer.Shutdown;
				NotifyPromptAnswered(m_currentPrompt);
			}
			lock (m_pendingPrompts)
			{
				foreach (IPrompt pendingPrompt in m_pendingPrompts.Values)
				{
					if (pendingPrompt != m_currentPrompt)
					{
						pendingPrompt.Answer = PromptAnswer.Shutdown;
						NotifyCompletionOfPrompt(pendingPrompt);
					}
				}
			}
			Log.MethodExit();
		}

		/// <summary>
		/// Passes the result string on to the StreamPoint object given at construction.
		/// </summary>
		public void ExitPCControlMode(string promptResult)
		{
			m_streamPoint.ExitPCControlMode(promptResult);
		}

		/// <summary>
		/// Prompt Process methods call this with the virtual address of the root menu page to show;
		/// the value goes unchanged to the media remote control.
		/// </summary>
		public void OpenItem(int virtualAddress)
		{
			m_mediaRemoteControl.OpenItem(virtualAddress);
 		}

		/// <summary>
		/// MUT and Trace both read from the proxy that wraps this manager.
		/// </summary>
		public Object MUT
		{
			get { return m_proxy.MUT; }
		}

		public IBaseExecutionTrace Trace
		{
			get { return m_proxy.Trace; }
		}

		public void StartRecording()
		{
			m_proxy.StartRecording();
		}

		public void StopRecording()
		{
			m_proxy.StopRecording();
		}

		/// <summary>
		/// Used by WaitUntilNoPromptDisplayed to cut short an interruptible predecessor. Answer and
		/// DontGoBackToNavigationMenu are set before the answered event, so the thread waiting on
		/// that prompt sees both; the predecessor's PromptSemaphore is not set here, so the new
		/// prompt still waits for its completion.
		/// </summary>
		private void NotifyPromptInterrupted(IPrompt prompt)
		{
			Log.MethodEntry(prompt);
			prompt.Answer = PromptAnswer.Interrupted;
			prompt.DontGoBackToNavigationMenu = true;
			NotifyPromptAnswered(prompt);
			Log.MethodExit();
		}

		#endregion
        
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();

		IStreamPoint          m_streamPoint;
		IMediaRemoteControl   m_mediaRemoteControl;
		Hashtable             m_pendingPrompts;
		IPrompt               m_currentPrompt;
		bool                  m_isTerminated;
		PromptManagerRecordDynamicProxy m_proxy;
		#endregion

	}
    #endregion

	#region PromptOk
	/// <summary>
	/// Blocking prompt with m_nbMessageLines of 4. Ok, GoHome and GoDJList all answer Ok and wake
	/// the waiter; GoHome and GoDJList also set m_dontGoBackToNavigationMenu, which Ok leaves as it
	/// was. Any other result string falls through the switch and leaves the prompt unanswered.
	/// </summary>
	internal sealed class PromptOk : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor
		
		public PromptOk(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			m_isBlocking = true;
			m_nbMessageLines = 4;
		}
		
		#endregion
		
		#region Methods - Overrides

		/// <summary>
		/// A null promptResult throws NullReferenceException at the log call, before the switch
		/// runs.
		/// </summary>
		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			switch (promptResult)
			{
				case "PreviousPage":
					// The page index stays within RootMenus: PreviousPage on the first page or
					// NextPage on the last page opens that page again. A Tag that is not a
					// MenuComponentTag gives a NullReferenceException.
					m_currentRootMenuIndex = Math.Max(m_currentRootMenuIndex - 1, 0);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "NextPage":
					m_currentRootMenuIndex = Math.Min(m_currentRootMenuIndex + 1, RootMenus.Count - 1);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "Ok":
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "GoHome":
					m_dontGoBackToNavigationMenu = true;
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
                case "GoDJList":
                    m_dontGoBackToNavigationMenu = true;
                    Answer = PromptAnswer.Ok;
                    m_promptManager.NotifyPromptAnswered(this);
                    break;
			}
			Log.MethodExit();
		}
		
		#endregion
        
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
    }
	#endregion
    
	#region PromptOkCancel
	/// <summary>
	/// Blocking prompt with m_nbMessageLines of 5 that answers Ok or Cancel; paging works as in
	/// PromptOk, and other strings are ignored without waking the waiter.
	/// </summary>
	internal sealed class PromptOkCancel : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor
		
		public PromptOkCancel(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			m_isBlocking = true;
			m_nbMessageLines = 5;
		}
		
		#endregion
		
		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			switch (promptResult)
			{
				case "PreviousPage":
					m_currentRootMenuIndex = Math.Max(m_currentRootMenuIndex - 1, 0);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "NextPage":
					// With three root menus and index 2, Math.Min(3, 2) keeps index 2 and page 2
					// opens again; with RootMenus empty, Math.Min(1, -1) gives -1, so the indexer
					// is called with -1.
					m_currentRootMenuIndex = Math.Min(m_currentRootMenuIndex + 1, RootMenus.Count - 1);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "Ok":
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "Cancel":
					Answer = PromptAnswer.Cancel;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				default:
					break;
			}
			Log.MethodExit();
		}
		
		#endregion
		
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
    }
	#endregion
    
	#region PromptRetryCancel
	/// <summary>
	/// Blocking prompt with m_nbMessageLines of 3; Retry and Cancel each set Answer and wake the
	/// waiter, and other strings do nothing.
	/// </summary>
	internal sealed class PromptRetryCancel : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor
		
		public PromptRetryCancel(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			m_isBlocking = true;
			m_nbMessageLines = 3;
		}
		
		#endregion
		
		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			switch (promptResult)
			{
				case "PreviousPage":
					m_currentRootMenuIndex = Math.Max(m_currentRootMenuIndex - 1, 0);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "NextPage":
					m_currentRootMenuIndex = Math.Min(m_currentRootMenuIndex + 1, RootMenus.Count - 1);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "Retry":
					Answer = PromptAnswer.Retry;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "Cancel":
					Answer = PromptAnswer.Cancel;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				default:
					break;
			}
			Log.MethodExit();
		}
		
		#endregion
        
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
    }
	#endregion
    
	#region PromptRetryCancelSelectRoom
	/// <summary>
	/// Blocking prompt with m_nbMessageLines of 4; besides Retry and Cancel it also accepts Ok and
	/// SelectRoom, each setting the matching Answer before waking the waiter.
	/// </summary>
	internal sealed class PromptRetryCancelSelectRoom : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor
		
		public PromptRetryCancelSelectRoom(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			m_isBlocking = true;
			m_nbMessageLines = 4;
		}
		
		#endregion
		
		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
            // Cleared on every call, including page changes and unknown strings, so the flag ends
            // true only after a SelectRoom result and an earlier SelectRoom does not carry into a
            // later answer.
            m_dontGoBackToNavigationMenu = false;
			switch (promptResult)
			{
				case "PreviousPage":
					m_currentRootMenuIndex = Math.Max(m_currentRootMenuIndex - 1, 0);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "NextPage":
					m_currentRootMenuIndex = Math.Min(m_currentRootMenuIndex + 1, RootMenus.Count - 1);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "Retry":
					Answer = PromptAnswer.Retry;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "Cancel":
					Answer = PromptAnswer.Cancel;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "Ok":
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
                // SelectRoom is the only result here that sets m_dontGoBackToNavigationMenu, and
                // it does so before the waiter wakes.
                case "SelectRoom":
                    m_dontGoBackToNavigationMenu = true;
                    Answer = PromptAnswer.SelectRoom;
                    m_promptManager.NotifyPromptAnswered(this);
					break;
				default:
					break;
			}
			Log.MethodExit();
		}
		
		#endregion
        
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
	}
	#endregion
    
	#region PromptRetrySongStopAll
	/// <summary>
	/// Blocking prompt with m_nbMessageLines of 3; Retry gives Answer Retry and the Stop string
	/// gives Answer Stop, while unlisted strings leave the prompt waiting.
	/// </summary>
	internal sealed class PromptRetrySongStopAll : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor
		
		public PromptRetrySongStopAll(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			m_isBlocking = true;
			m_nbMessageLines = 3;
		}
		
		#endregion
		
		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			switch (promptResult)
			{
				case "PreviousPage":
					m_currentRootMenuIndex = Math.Max(m_currentRootMenuIndex - 1, 0);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "NextPage":
					m_currentRootMenuIndex = Math.Min(m_currentRootMenuIndex + 1, RootMenus.Count - 1);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "Retry":
					Answer = PromptAnswer.Retry;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "Stop":
					Answer = PromptAnswer.Stop;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				default:
					break;
			}
			Log.MethodExit();
		}
		
		#endregion
        
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
    }
	#endregion
    
	#region PromptSkipSongRetrySongStopAll
	/// <summary>
	/// Blocking prompt with m_nbMessageLines of 2 that maps Skip, Retry and Stop to the answers of
	/// the same name.
	/// </summary>
	internal sealed class PromptSkipSongRetrySongStopAll : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor
		
		public PromptSkipSongRetrySongStopAll(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			m_isBlocking = true;
			m_nbMessageLines = 2;
		}
		
		#endregion
		
		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			switch (promptResult)
			{
				case "PreviousPage":
					m_currentRootMenuIndex = Math.Max(m_currentRootMenuIndex - 1, 0);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "NextPage":
					m_currentRootMenuIndex = Math.Min(m_currentRootMenuIndex + 1, RootMenus.Count - 1);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "Skip":
					Answer = PromptAnswer.Skip;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "Retry":
					Answer = PromptAnswer.Retry;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "Stop":
					Answer = PromptAnswer.Stop;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				default:
					break;
			}
			Log.MethodExit();
		}
		
		#endregion
        
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
    }
	#endregion

	#region Waiting
	/// <summary>
	/// The one prompt class in this file built with m_isBlocking false, with m_nbMessageLines of 7
	/// and the base constructor that takes no inlineMessage; it still handles Ok and paging, so an
	/// Ok result wakes a thread in WaitPromptAnswered as the blocking prompts do.
	/// </summary>
	internal sealed class Waiting : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor
		
		public Waiting(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible) : base(promptManager, title, message, timeout, isInterruptible)
		{
			m_isBlocking = false;
			m_nbMessageLines = 7;
		}
		
		#endregion
		
		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			switch (promptResult)
			{
				case "PreviousPage":
					m_currentRootMenuIndex = Math.Max(m_currentRootMenuIndex - 1, 0);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "NextPage":
					m_currentRootMenuIndex = Math.Min(m_currentRootMenuIndex + 1, RootMenus.Count - 1);
					m_promptManager.OpenItem((RootMenus[m_currentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					break;
				case "Ok":
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				default:
					break;
			}
			Log.MethodExit();
		}
		
		#endregion
        
        #region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
    }
	#endregion
}
