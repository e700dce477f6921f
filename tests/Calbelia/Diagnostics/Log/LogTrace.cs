/*
 * Test doubles that derive from LogFrame, LogFrames and LogItem and write the base classes'
 * protected fields directly, so TreeTest can build log items with chosen method names, frame
 * arrays, stack positions, types and parameters without a real call stack. Each double exposes
 * write-only properties, letting a test change one field of a freshly built item before passing it
 * to TraceTree.Update.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Security.Permissions;

namespace Calbelia.Diagnostics.Log
{
		/// <summary>
		/// This is a mock class of LogFrame. The only difference is to expand the processing power of MockLogFrame 
		/// So, it can mock the change of the frame in different scenarios.
		/// </summary>
		class MokeLogFrame : LogFrame
		{
			/// <summary>
			/// Stores the raw strings in the base fields; the base class's readers then report
			/// these values.
			/// </summary>
			public MokeLogFrame(string methodFullName, string parameters, string returnType)
		{
			m_methodFullName = methodFullName;
			m_parameters = parameters;
			m_returnType = returnType;
		}

			public string MethodFullName{
				set { m_methodFullName = value; }
			}

			public string Parameters{
				set { m_parameters = value; }			
			}

			public string ReturnType{
				set { m_returnType = value; }
			}

		}

		class MokeLogFrames :LogFrames
		{						
			/// <summary>
			/// Holds the frame array and the stack position the item refers to; TreeTest orders the
			/// array so index 0 is the innermost call.
			/// </summary>
			public MokeLogFrames(LogFrame[] frames, int stackPosition)
		{
			m_logFrames = frames;
			m_stackPosition = stackPosition;
		}

			public LogFrame[] Frames{
				set{ m_logFrames = value;}
			}

			public int StackPosition{
				set{ m_stackPosition = value;}
			}
		}


		class MokeLogItem : LogItem
	{
		public MokeLogItem(long sequenceId, LogFrames logFrames, LogType type, TraceLevel level, string format, string[] parameters, string stackTrace)
		{
			m_sequenceId = sequenceId;
			// The thread id comes from the thread running the test, so trees built from these
			// items carry the current thread's details.
			m_threadId = AppDomain.GetCurrentThreadId();
			m_logFrames = logFrames;
			m_type = type;
			m_level = level;
			m_format = format;
			m_parameters = parameters;
			m_stackTrace = stackTrace;
		}
		
		public long SequenceId{
			set { m_sequenceId = value; }
		}

		public int ThreadId{
			set { m_threadId = value; }
		}

		public LogFrames Frames{
			set { m_logFrames = value;}
		}

		public LogType Type{ 
			set{ m_type = value;}
		}

		public TraceLevel Level{
			set { m_level = value; }
		}

		public string Format{
			set { m_format = value; }
		}

		public string[] Parameters{
			set { m_parameters = value;}
		}

		public string StackTrace{
			set { m_stackTrace = value; }
		}

		/// <summary>
		/// Works only when the item's frames object is a MokeLogFrames; for any other LogFrames the
		/// cast gives null and the assignment throws a NullReferenceException.
		/// </summary>
		public int StackPosition{ 
			set{ 
				(m_logFrames as MokeLogFrames).StackPosition = value; 
			}
		}

	}
}
