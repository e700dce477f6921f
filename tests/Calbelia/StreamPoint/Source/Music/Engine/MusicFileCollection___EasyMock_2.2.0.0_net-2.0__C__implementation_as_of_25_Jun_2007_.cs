/*
 * Stands in for a music file collection in tests and records each call as an execution step
 * through the inherited AddExecutionStep, together with its arguments and any result. Enumeration,
 * Contains, Add and Remove forward to optional delegates that the test installs. The indexer and
 * Count hand back values the test stored beforehand, so none of these members affect one another.
 * The Changed event fires only when the test calls RaiseChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class MockMusicFileCollection : AbstractMock, IMusicFileCollection
    {
		#region Delegates
        public delegate void AddStringDelegate(  string type );
        public delegate bool ContainsStringDelegate(  string type );
        public delegate IEnumerator GetEnumeratorDelegate();
        public delegate void RemoveStringDelegate(  string type );
		#endregion

		#region Callbacks
        private GetEnumeratorDelegate getEnumeratorCallBack_ = null;
        private ContainsStringDelegate containsStringCallBack_ = null;
        private AddStringDelegate addStringCallBack_ = null;
        private RemoveStringDelegate removeStringCallBack_ = null;
        /// <summary>
        /// One value serves every key of the indexer: after mock["a"] = f, reading mock["b"] also
        /// returns f.
        /// </summary>
        private IMusicFile itemIMusicFileString_;
        /// <summary>
        /// Callback properties are write-only, so a test can replace a callback but not read it
        /// back. Assigning null restores the member's default behaviour.
        /// </summary>
        public GetEnumeratorDelegate GetEnumeratorCallBack
        {
            set { getEnumeratorCallBack_ = value; }
        }
        public ContainsStringDelegate ContainsStringCallBack
        {
            set { containsStringCallBack_ = value; }
        }
        public AddStringDelegate AddStringCallBack
        {
            set { addStringCallBack_ = value; }
        }
        public RemoveStringDelegate RemoveStringCallBack
        {
            set { removeStringCallBack_ = value; }
        }
		#endregion
		
		#region Constructors
        public MockMusicFileCollection(): base()
        {
        }
		#endregion
        public IEnumerator GetEnumerator()
        {
            // With no callback the result is null, so code that enumerates the mock needs
            // GetEnumeratorCallBack set first.
            IEnumerator res = getEnumeratorCallBack_ == null ? null : getEnumeratorCallBack_();
            // The step is recorded only after the callback returns, so a callback that throws
            // leaves no step for this call.
            AddExecutionStep( new ExecutionStep( "GetEnumerator", new object[] {  }, res ) );
            return( res );
        }
       

        public bool Contains( string type )
        {
            // The default answer is false for any name, including null, until
            // ContainsStringCallBack supplies another.
            bool res = containsStringCallBack_ == null ? false : containsStringCallBack_( type );
            AddExecutionStep( new ExecutionStep( "Contains", new object[] { type }, res ) );
            return( res );
        }
        
        public void Add( string type )
        {
            // Add and Remove keep no state of their own, so adding "x" leaves Count and
            // Contains("x") exactly as the test configured them.
            if ( addStringCallBack_ != null )
            {
                addStringCallBack_( type  );
            }
            AddExecutionStep( new ExecutionStep( "Add", new object[] { type } ) );
        }
        
        public void Remove( string type )
        {
            if ( removeStringCallBack_ != null )
            {
                removeStringCallBack_( type  );
            }
            AddExecutionStep( new ExecutionStep( "Remove", new object[] { type } ) );
        }

        public IMusicFile this[ string type ]
        {
            set { itemIMusicFileString_ = value; }
            get
            {
                // Each read is recorded with the key asked for, while setting the value records
                // nothing, so test setup adds no steps.
                AddExecutionStep( new ExecutionStep( "get_Item", new object[] { type }, itemIMusicFileString_ ) );
                return( itemIMusicFileString_ );
            }
        }
        private int count_;
        private EventHandler changed_;

        public int Count
        {
            get
            {
                // This step has no argument list, only the returned count; the setter below
                // records nothing.
                AddExecutionStep( new ExecutionStep( "get_Count", count_ ) );
                return( count_ );
            }
            set { count_ = value; }
        }
        /// <summary>
        /// Synchronized accessors lock on this mock instance, so concurrent subscribe and
        /// unsubscribe calls are serialised rather than interleaved.
        /// </summary>
        public event System.EventHandler Changed
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
                changed_ = (EventHandler) System.Delegate.Combine( changed_, value );
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
                changed_ = (EventHandler) System.Delegate.Remove( changed_, value );
			}
		}
        /// <summary>
        /// Handlers run synchronously on the caller's thread in subscription order, and nothing
        /// happens when there are no subscribers.
        /// </summary>
        public void RaiseChanged( System.Object sender, EventArgs e )
        {
            if ( changed_ != null )
                changed_( sender, e );
        }
    }
}
