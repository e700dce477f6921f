/*
 * Gives every concrete prompt its common texts, answer, screens and wait events, and leaves to
 * each subclass the blocking flag, the line count and Process, which turns the remote's result
 * into an Answer. A subclass sets the protected fields in its own constructor, after the base
 * constructor has filled the rest. The only state shared between prompts is the static counter
 * behind Index, which is read and advanced under one lock.
 */
using System;
using System.Threading;
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region PromptBase
	/// <summary>
	/// State shared by every prompt: its texts, answer, screens (RootMenus) and the two events the
	/// prompt manager waits on. Each prompt takes the next Index, so the manager can queue a prompt
	/// behind the one created before it; Reset starts the numbering again with a new manager.
	/// </summary>
	internal abstract class PromptBase : IPrompt, IHandle
	{
		#region Constructor - Destructor

		protected PromptBase(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible)
			: this(promptManager, title, message, timeout, isInterruptible, false)
		{
		}

		protected PromptBase(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage)
		{
			m_promptManager   = promptManager;
			m_title           = title;
			// A null message is stored as an empty string, so Message is never null right after
			// construction, though the setter can still assign null.
			m_message         = message == null ? string.Empty : message;
			m_timeout         = timeout;
			m_isInterruptible = isInterruptible;
			m_inlineMessage   = inlineMessage;
			m_rootMenus       = new RootMenuCollection();
			m_answer          = PromptAnswer.Undef;
			// Both events start unset, so a wait on either blocks until someone sets it; being
			// auto-reset, each Set releases one waiter and then clears again.
			m_promptAnsweredEvent = new AutoResetEvent(false);
			m_promptSemaphore     = new AutoResetEvent(false);
			// The lock makes the read and the increment one step, so two prompts built at once on
			// different threads never get the same Index: the first after a Reset gets 0 and the
			// next gets 1.
			lock (s_syncRoot)
			{
				m_index = s_nextIndex++;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Prompts already created keep their Index; only prompts created after this call count
		/// again from 0.
		/// </summary>
		public static void Reset()
		{
			lock (s_syncRoot)
			{
				s_nextIndex = 0;
			}
		}

		/// <summary>
		/// Each subclass maps promptResult to an Answer and decides whether to notify
		/// m_promptManager.
		/// </summary>
		public abstract void Process(string promptResult, params object[] parameters);

		public override string ToString()
		{
			return String.Format("[{0}: Index={1}, Title={2}, Answer={3}]", GetType().Name, m_index, m_title, m_answer);
		}

		#endregion

		#region Properties

		public string Message
		{
			get { return m_message; }
			set { m_message = value; }
		}

		public string Title                          { get { return m_title; } }
		public int Timeout                           { get { return m_timeout; } }
		public IRootMenuCollection RootMenus         { get { return m_rootMenus; } }
		public int CurrentRootMenuIndex              { get { return m_currentRootMenuIndex; } }
		public bool IsBlocking                       { get { return m_isBlocking; } }
		public bool IsInterruptible                  { get { return m_isInterruptible; } }
		public int NbMessageLines                    { get { return m_nbMessageLines; } }
		public bool InlineMessage                    { get { return m_inlineMessage; } }
		public int Index                             { get { return m_index; } }
		public AutoResetEvent PromptAnsweredEvent    { get { return m_promptAnsweredEvent; } }
		public AutoResetEvent PromptSemaphore        { get { return m_promptSemaphore; } }

		public PromptAnswer Answer
		{
			get { return m_answer; }
			set { m_answer = value; }
		}

		public IMenuBase ParentMenu
		{
			get { return m_parentMenu; }
			set { m_parentMenu = value; }
		}

		public bool DontGoBackToNavigationMenu
		{
			get { return m_dontGoBackToNavigationMenu; }
			set { m_dontGoBackToNavigationMenu = value; }
		}

		#endregion

		#region Data Members

		/// <summary>
		/// Static, so one lock guards s_nextIndex for every prompt of every subclass.
		/// </summary>
		private static readonly object s_syncRoot = new object();
		private static int s_nextIndex = 0;

		protected IPromptManager m_promptManager;
		/// <summary>
		/// This stays false and m_nbMessageLines stays 0 unless the subclass constructor sets them.
		/// </summary>
		protected bool m_isBlocking;
		protected int m_nbMessageLines;
		protected int m_currentRootMenuIndex;
		protected bool m_dontGoBackToNavigationMenu;

		private string m_title;
		private string m_message;
		private int m_timeout;
		private bool m_isInterruptible;
		private bool m_inlineMessage;
		private int m_index;
		private PromptAnswer m_answer;
		private IRootMenuCollection m_rootMenus;
		private IMenuBase m_parentMenu;
		private AutoResetEvent m_promptAnsweredEvent;
		private AutoResetEvent m_promptSemaphore;

		#endregion
	}
	#endregion
}
