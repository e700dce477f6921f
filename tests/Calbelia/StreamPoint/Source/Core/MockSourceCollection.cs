using System;
using System.Collections.Generic;
using Calbelia.Testing;
using Calbelia.Diagnostics.Resource;

#region Additional namespaces
#endregion

namespace Calbelia.StreamPoint.Source.Core 
{
    /// <summary>
    /// Mock of Class [MockSourceCollection]
    /// </summary>
    public class MockSourceCollection : AbstractMock, ISourceCollection
    {
        #region Member Variables
        /// <summary>
        /// Canned return values: the getters return these unchanged, whatever index or key is asked
        /// for, until a test sets them.
        /// </summary>
        private string[] keys_;
        private Int32 count_;
        /// <summary>
        /// One value serves the int indexer and another the string indexer; setting one does not
        /// affect the other.
        /// </summary>
        private ISource itemISourceInt_;
        private ISource itemISourceString_;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MockSourceCollection"/> class.
        /// </summary>
        public MockSourceCollection()
        {
        }
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method GetEnumerator
        /// </summary>
        public delegate System.Collections.IEnumerator GetEnumeratorDelegate();

        /// <summary>
        /// Gets or sets the callback for/to method GetEnumerator.
        /// </summary>
        /// <value>The callBack.</value>
        public GetEnumeratorDelegate GetEnumeratorCallBack
        {
            set { getEnumeratorCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of GetEnumerator
        /// </summary>
        /// <returns>IEnumerator</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Without a callback this returns null, so a foreach over the mock throws
            // NullReferenceException; tests that enumerate must set GetEnumeratorCallBack.
            System.Collections.IEnumerator retVal = getEnumeratorCallBack_ == null ?
                                                    default( System.Collections.IEnumerator) :
                                                    getEnumeratorCallBack_();
            // Record the call
            string methodName = "GetEnumerator";
            object[] arguments = new object[]
            {
            };
            // The return value is recorded along with the call, so a verification can compare what
            // the caller received.
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments,
                                                retVal))
                                                ;
            return retVal;
        }
        #endregion


        #region Private Attributes
        private GetEnumeratorDelegate getEnumeratorCallBack_ = null;
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method Contains
        /// </summary>
        public delegate Boolean ContainsStringDelegate(String key);

        /// <summary>
        /// Gets or sets the callback for/to method Contains.
        /// </summary>
        /// <value>The callBack.</value>
        public ContainsStringDelegate ContainsStringCallBack
        {
            set { containsStringCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of Contains
        /// </summary>
        /// <param name="key">Parameter for Contains</param>
        /// <returns>Boolean</returns>
        public Boolean Contains(String key)
        {
            // Without a callback Contains always answers false, as if the collection were empty.
            Boolean retVal = containsStringCallBack_ == null ?
                            default(Boolean) :
                            containsStringCallBack_(key);
            // Record the call
            string methodName = "Contains";
            object[] arguments = new object[]
            {key};
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments,
                                                retVal))
                                                ;
            return retVal;
        }
        #endregion


        #region Private Attributes
        private ContainsStringDelegate containsStringCallBack_ = null;
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method Clear
        /// </summary>
        public delegate void ClearDelegate();

        /// <summary>
        /// Gets or sets the callback for/to method Clear.
        /// </summary>
        /// <value>The callBack.</value>
        public ClearDelegate ClearCallBack
        {
            set { clearCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of Clear
        /// </summary>
        public void Clear()
        {
            if (clearCallBack_ != null)
            {
                clearCallBack_();
            }
            // Record the call
            string methodName = "Clear";
            object[] arguments = new object[]
            {
            };
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        private ClearDelegate clearCallBack_ = null;
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method Add
        /// </summary>
        public delegate void AddStringISourceDelegate(String key, ISource source);

        /// <summary>
        /// Gets or sets the callback for/to method Add.
        /// </summary>
        /// <value>The callBack.</value>
        public AddStringISourceDelegate AddStringISourceCallBack
        {
            set { addStringISourceCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of Add
        /// </summary>
        /// <param name="key">Parameter for Add</param>
        /// <param name="source">Parameter for Add</param>
        public void Add(String key, ISource source)
        {
            // Add keeps nothing: no key or source is stored, so Count, Keys and the indexers do
            // not change unless the test sets them.
            if (addStringISourceCallBack_ != null)
            {
                addStringISourceCallBack_(key, source);
            }
            // Record the call
            string methodName = "Add";
            object[] arguments = new object[]
            {key, source};
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        private AddStringISourceDelegate addStringISourceCallBack_ = null;
        #endregion

        #region Mock Delegates
        /// <summary>
        /// Delegate for method Remove
        /// </summary>
        public delegate void RemoveStringDelegate(String key);

        /// <summary>
        /// Gets or sets the callback for/to method Remove.
        /// </summary>
        /// <value>The callBack.</value>
        public RemoveStringDelegate RemoveStringCallBack
        {
            set { removeStringCallBack_ = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementation of Remove
        /// </summary>
        /// <param name="key">Parameter for Remove</param>
        public void Remove(String key)
        {
            // Remove is also recorded only; no key is checked and nothing is removed.
            if (removeStringCallBack_ != null)
            {
                removeStringCallBack_(key);
            }
            // Record the call
            string methodName = "Remove";
            object[] arguments = new object[]
            {key};
            AddExecutionStep(new ExecutionStep(
                                                methodName,
                                                arguments))
                                                ;
        }
        #endregion


        #region Private Attributes
        private RemoveStringDelegate removeStringCallBack_ = null;
        #endregion

        #region Keys
        /// <summary>
        /// Keys
        /// </summary>
        public string[] Keys
        {
            get
            {
                // The Keys array is returned by reference, so whoever receives it can change the
                // mock's stored array.
                AddExecutionStep(new ExecutionStep(
                                                    "get_Keys",
                                                    keys_));
                return keys_;
            }
            set
            {
                keys_ = value;
            }
        }
        #endregion

        #region Count
        /// <summary>
        /// Count of collection
        /// </summary>
        public Int32 Count
        {
            get
            {
                // Count is independent of Add and Remove; it returns only the value a test
                // assigned, 0 by default.
                AddExecutionStep(new ExecutionStep(
                                                    "get_Count",
                                                    count_));
                return count_;
            }
            set
            {
                count_ = value;
            }
        }
        #endregion

        #region ISource
        /// <summary>
        /// Item by index
        /// </summary>
        public ISource this[Int32 index]
        {
            get
            {
                // Both indexers record their step under the name "get_Item"; only the type of the
                // key in the argument array shows which overload was used.
                AddExecutionStep(new ExecutionStep(
                                                    "get_Item",
                                                    new object[] { index },
                                                    itemISourceInt_));
                return itemISourceInt_;
            }
            set
            {
                itemISourceInt_ = value;
            }
        }
        #endregion

        #region ISource
        /// <summary>
        /// Item by key
        /// </summary>
        public ISource this[String key]
        {
            get
            {
                AddExecutionStep(new ExecutionStep(
                                                    "get_Item",
                                                    new object[] { key },
                                                    itemISourceString_));
                return itemISourceString_;
            }
            set
            {
                itemISourceString_ = value;
            }
        }
        #endregion
    }
}
