/*
 * Writes trace lines stamped with the time of day and thread id through System.Diagnostics.Trace,
 * filtered by a level parsed once when the type is initialized and by one switch shared by all
 * instances. Every public call ends in Write, which serializes output under one static lock;
 * errors may also be copied to standard error. The entry and exit helpers find the traced method
 * from the call stack. Named timers live in one synchronized static table that all instances
 * share.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Calbelia.Diagnostics.Log
{
	/// <summary>
	/// Trace of the program: one instance a class, all writing to the same output.
	/// Errors and warnings are always written; information when <see cref="IsInfoEnabled"/>;
	/// method entries and exits and verbose messages when <see cref="IsVerboseEnabled"/>.
	/// The levels are read once from the environment variable STREAMPOINT_LOG
	/// (Error, Warning, Info or Verbose); the default is Warning.
	/// </summary>
	public class Log
	{
		/// <summary>
		/// The level checks compare with &gt;=, so they rely on this declaration order: Verbose
		/// also enables Info.
		/// </summary>
		private enum Level { Error, Warning, Info, Verbose }

		/// <summary>
		/// Read only during static initialization, so changing the variable later has no effect.
		/// The match ignores case, so "info" or "INFO" both give Info.
		/// </summary>
		private static Level s_level = ReadLevel();
		private static bool s_errorFeedback = false;
		private static Hashtable s_timers = Hashtable.Synchronized(new Hashtable());

		private static bool s_enabled = true;

		public Log()
		{
		}

		/// <summary>Writes every error also to the standard error output, for the user to see.</summary>
		public static bool ErrorFeedback
		{
			get { return s_errorFeedback; }
			set { s_errorFeedback = value; }
		}

		/// <summary>Turns the output of every instance on or off.</summary>
		public static bool Enabled
		{
			get { return s_enabled; }
			set { s_enabled = value; }
		}

		/// <summary>
		/// The warning writes check only s_enabled, so a level of Error still lets warnings
		/// through.
		/// </summary>
		public bool IsInfoEnabled { get { return s_enabled && s_level >= Level.Info; } }

		public bool IsVerboseEnabled { get { return s_enabled && s_level >= Level.Verbose; } }

		private static Level ReadLevel()
		{
			string value = System.Environment.GetEnvironmentVariable("STREAMPOINT_LOG");
			if (value == null || value.Length == 0)
				return Level.Warning;
			// Text that names no member throws ArgumentException and falls back to Warning, the
			// same as an unset variable.
			try { return (Level)Enum.Parse(typeof(Level), value, true); }
			catch (ArgumentException) { return Level.Warning; }
		}

		#region Method entries and exits

		/// <summary>
		/// These eight wrappers must be called directly from the traced method, because Method
		/// looks exactly two frames up the stack.
		/// </summary>
		public void MethodEntry(params object[] args) { Method("Enter", null, args); }
		public void MethodEntryId(object id, params object[] args) { Method("Enter", id, args); }
		public void MethodExit(params object[] args) { Method("Exit", null, args); }
		public void MethodExitId(object id, params object[] args) { Method("Exit", id, args); }
		public void LogMethodEntry(params object[] args) { Method("Enter", null, args); }
		public void LogMethodEntryId(object id, params object[] args) { Method("Enter", id, args); }
		public void LogMethodExit(params object[] args) { Method("Exit", null, args); }
		public void LogMethodExitId(object id, params object[] args) { Method("Exit", id, args); }

		public void MethodEnd(Type type)
		{
			if (IsVerboseEnabled) Write("End", type == null ? "" : type.FullName);
		}

		private void Method(string what, object id, object[] args)
		{
			if (!IsVerboseEnabled)
				return;
			// Frame 0 is Method, frame 1 is the public wrapper and frame 2 is its caller. An extra
			// layer of calls would log the wrong method.
			StackFrame frame = new StackFrame(2, false);
			System.Reflection.MethodBase method = frame.GetMethod();
			StringBuilder text = new StringBuilder();
			if (method != null)
				text.Append(method.DeclaringType == null ? "" : method.DeclaringType.Name).Append('.').Append(method.Name);
			if (id != null)
				text.Append(" [").Append(id).Append(']');
			text.Append('(').Append(Join(args)).Append(')');
			Write(what, text.ToString());
		}

		/// <summary>
		/// A null array gives "null" and an empty one gives "". For example, {1, null} gives "1,
		/// null".
		/// </summary>
		private static string Join(object[] args)
		{
			if (args == null)
				return "null";
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < args.Length; i++)
			{
				if (i > 0) text.Append(", ");
				text.Append(args[i] == null ? "null" : args[i].ToString());
			}
			return text.ToString();
		}

		#endregion

		#region Messages

		public void Verbose(string format, params object[] args) { if (IsVerboseEnabled) Write("Verbose", Format(format, args)); }
		public void Info(object message) { if (IsInfoEnabled) Write("Info", message == null ? "" : message.ToString()); }
		public void Info(string format, params object[] args) { if (IsInfoEnabled) Write("Info", Format(format, args)); }
		public void LogInfo(string format, params object[] args) { Info(format, args); }
		public void DoLog(string format, params object[] args) { if (s_enabled) Write("Log", Format(format, args)); }

		public void Warning(Exception exception) { if (s_enabled) Write("Warning", Describe(exception)); }
		public void Warning(string format, params object[] args) { if (s_enabled) Write("Warning", Format(format, args)); }
		public void LogWarning(Exception exception) { Warning(exception); }
		public void LogWarning(string format, params object[] args) { Warning(format, args); }

		public void Error(Exception exception) { Error(true, exception); }
		public void Error(bool feedback, Exception exception) { WriteError(feedback, Describe(exception)); }
		public void Error(string format, params object[] args) { WriteError(true, Format(format, args)); }

		/// <summary>
		/// Passing feedback as false keeps the error out of standard error even when ErrorFeedback
		/// is on.
		/// </summary>
		private void WriteError(bool feedback, string text)
		{
			if (!s_enabled)
				return;
			Write("Error", text);
			if (feedback && s_errorFeedback)
				Console.Error.WriteLine(text);
		}

		private static string Describe(Exception exception)
		{
			return exception == null ? "null" : exception.ToString();
		}

		private static string Format(string format, object[] args)
		{
			if (format == null)
				return "";
			// With no arguments the text is returned as it is, so braces in a plain message are
			// never parsed.
			if (args == null || args.Length == 0)
				return format;
			try { return string.Format(format, args); }
			catch (FormatException) { return format + " " + Join(args); }
		}

		#endregion

		#region Timers

		/// <summary>Starts (or restarts) the named timer.</summary>
		public void StartTimer(string name) { StartTimer(name, string.Empty); }

		public void ShowTimer(string name) { ShowTimer(name, string.Empty); }

		public void StartTimer(string name, string comment)
		{
			// Starting a name that already exists replaces its stopwatch, so the elapsed time
			// restarts from zero.
			s_timers[name] = Stopwatch.StartNew();
		}

		/// <summary>Writes the time elapsed since the named timer started.</summary>
		public void ShowTimer(string name, string comment)
		{
			// An unknown name writes nothing. The stopwatch keeps running after it is shown, so
			// each later show reports the total time since the start.
			Stopwatch watch = s_timers[name] as Stopwatch;
			if (watch != null && IsInfoEnabled)
				Write("Timer", string.Format("{0} {1}: {2} ms", name, comment, watch.ElapsedMilliseconds));
		}

		#endregion

		private static readonly object s_lock = new object();

		private static void Write(string level, string text)
		{
			lock (s_lock)
			{
				// The lock keeps lines from different threads whole. The level name is padded on
				// the left to seven characters so the texts line up.
				Trace.WriteLine(string.Format("{0:HH:mm:ss.fff} [{1}] {2,-7} {3}",
					DateTime.Now, Thread.CurrentThread.ManagedThreadId, level, text));
			}
		}
	}
}
