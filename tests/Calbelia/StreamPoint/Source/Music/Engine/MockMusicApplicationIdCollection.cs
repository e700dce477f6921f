/*
 * Test double for a collection of music application ids whose behaviour the test supplies through
 * delegates. Each method runs its callback if one is set, otherwise does nothing or returns a
 * default. It then records an execution step with its arguments and result in the AbstractMock
 * base. The indexers and Count return values the test sets directly and are not tied to Add,
 * Insert, Remove or Clear, so a test must keep them consistent itself. Changed is raised only when
 * the test calls RaiseChanged.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class MockMusicApplicationIdCollection : AbstractMock, IMusicApplicationIdCollection
    {
        public delegate IEnumerator GetEnumeratorDelegate();

        public delegate bool ContainsMusicApplicationIdsDelegate(MusicApplicationIds id);

        public delegate void ClearDelegate();

        public delegate void AddMusicApplicationIdsDelegate(MusicApplicationIds id);

        public delegate void InsertIntMusicApplicationIdsDelegate(int index, MusicApplicationIds id);

        public delegate void RemoveMusicApplicationIdsDelegate(MusicApplicationIds id);

        /// <summary>
        /// Every callback starts null, which gives the defaults noted on each method.
        /// </summary>
        private GetEnumeratorDelegate getEnumeratorCallBack_ = null;
        private ContainsMusicApplicationIdsDelegate containsMusicApplicationIdsCallBack_ = null;
        private ClearDelegate clearCallBack_ = null;
        private AddMusicApplicationIdsDelegate addMusicApplicationIdsCallBack_ = null;
        private InsertIntMusicApplicationIdsDelegate insertIntMusicApplicationIdsCallBack_ = null;
        private RemoveMusicApplicationIdsDelegate removeMusicApplicationIdsCallBack_ = null;
        private int itemIntMusicApplicationIds_;
        private MusicApplicationIds itemMusicApplicationIdsInt_;
        private int count_;

        public GetEnumeratorDelegate GetEnumeratorCallBack
        {
            set { getEnumeratorCallBack_ = value; }
        }

        public IEnumerator GetEnumerator()
        {
            // Without a callback this returns null, so a test that enumerates the mock must set
            // GetEnumeratorCallBack first.
            IEnumerator _return = getEnumeratorCallBack_ == null ? null : getEnumeratorCallBack_.Invoke();
            AddExecutionStep(new ExecutionStep("GetEnumerator", new object[] {}, _return));
            return _return;
        }

        public ContainsMusicApplicationIdsDelegate ContainsMusicApplicationIdsCallBack
        {
            set { containsMusicApplicationIdsCallBack_ = value; }
        }

        public bool Contains(MusicApplicationIds id)
        {
            // Contains is false unless a callback decides otherwise, and the id is recorded either
            // way.
            bool _return = (containsMusicApplicationIdsCallBack_ != null)
                               ? containsMusicApplicationIdsCallBack_.Invoke(id)
                               : false;
            AddExecutionStep(new ExecutionStep("Contains", new object[] {id}, _return));
            return _return;
        }

        public ClearDelegate ClearCallBack
        {
            set { clearCallBack_ = value; }
        }

        public void Clear()
        {
            if (clearCallBack_ != null)
            {
                clearCallBack_();
            }

            AddExecutionStep(new ExecutionStep("Clear"));
        }

        public AddMusicApplicationIdsDelegate AddMusicApplicationIdsCallBack
        {
            set { addMusicApplicationIdsCallBack_ = value; }
        }

        /// <summary>
        /// Add only forwards to the callback and records the id. It stores nothing and does not
        /// change Count, and Insert and Remove behave the same way.
        /// </summary>
        public void Add(MusicApplicationIds id)
        {
            if (addMusicApplicationIdsCallBack_ != null)
            {
                addMusicApplicationIdsCallBack_(id);
            }

            AddExecutionStep(new ExecutionStep("Add", new object[] {id}));
        }

        public InsertIntMusicApplicationIdsDelegate InsertIntMusicApplicationIdsCallBack
        {
            set { insertIntMusicApplicationIdsCallBack_ = value; }
        }

        public void Insert(int index, MusicApplicationIds id)
        {
            if (insertIntMusicApplicationIdsCallBack_ != null)
            {
                insertIntMusicApplicationIdsCallBack_(index, id);
            }

            AddExecutionStep(new ExecutionStep("Insert", new object[] {index, id}));
        }

        public RemoveMusicApplicationIdsDelegate RemoveMusicApplicationIdsCallBack
        {
            set { removeMusicApplicationIdsCallBack_ = value; }
        }

        public void Remove(MusicApplicationIds id)
        {
            if (removeMusicApplicationIdsCallBack_ != null)
            {
                removeMusicApplicationIdsCallBack_(id);
            }

            AddExecutionStep(new ExecutionStep("Remove", new object[] {id}));
        }

        /// <summary>
        /// Both indexers ignore their key: the setter stores one value and the getter returns it
        /// for any key, recording the key that was asked for. For example, after this[id] = 3,
        /// every id reads 3.
        /// </summary>
        public int this[MusicApplicationIds id]
        {
            set { itemIntMusicApplicationIds_ = value; }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Item", new object[] {id}, itemIntMusicApplicationIds_));
                return itemIntMusicApplicationIds_;
            }
        }

        /// <summary>
        /// Backed by its own field, independent of the id-keyed indexer above, so setting one never
        /// changes the other.
        /// </summary>
        public MusicApplicationIds this[int index]
        {
            set { itemMusicApplicationIdsInt_ = value; }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Item", new object[] {index}, itemMusicApplicationIdsInt_));
                return itemMusicApplicationIdsInt_;
            }
        }

        /// <summary>
        /// Count returns whatever the test last assigned, 0 by default, and its setter records no
        /// step.
        /// </summary>
        public int Count
        {
            set { count_ = value; }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Count", count_));
                return count_;
            }
        }

        /// <summary>
        /// Backing delegate for Changed. Handlers are added and removed under a lock on the mock
        /// itself.
        /// </summary>
        private EventHandler changed_;

        public event EventHandler Changed
        {
            add { lock (this) changed_ += value; }
            remove { lock (this) changed_ -= value; }
        }

        /// <summary>
        /// Raises Changed with the caller's sender and arguments and records no execution step.
        /// With no handlers attached it does nothing.
        /// </summary>
        public void RaiseChanged(object sender, EventArgs e)
        {
            if (changed_ != null)
            {
                changed_(sender, e);
            }
        }
    }
}
