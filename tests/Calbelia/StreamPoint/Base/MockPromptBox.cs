/*
 * Test double for IPromptBox built like the other mocks: each method first calls an optional
 * test-supplied delegate, then records its name, its arguments and, for Show, its result through
 * the inherited AddExecutionStep.
 */
using Calbelia.Testing;
using Calbelia.Core.Interfaces;

namespace Calbelia.StreamPoint.Base
{
public class MockPromptBox:AbstractMock,IPromptBox
    {
        public delegate PromptAnswer ShowDelegate();
        private ShowDelegate showCallBack_ = null;
        public ShowDelegate ShowCallBack
        {
            set{showCallBack_ = value;}           
        }
        public PromptAnswer Show()
        {
            // With no callback, Show returns default(PromptAnswer), which is null for a reference
            // type and the zero value for a value type; set ShowCallBack to script a specific
            // answer.
            PromptAnswer retVal = ( showCallBack_ == null ? default(PromptAnswer) : showCallBack_.Invoke() );
				string methodName="Show";
				object[] methodArguments=new object[]{};
                // retVal is recorded before it is returned, so a test can read the answer from the
                // step.
                AddExecutionStep(new ExecutionStep(methodName,methodArguments,retVal));
            return retVal;
        }
        public delegate void ClosePromptIfDisplayedBoolDelegate(bool dontGoBackToNavigationMenu);
        private ClosePromptIfDisplayedBoolDelegate closePromptIfDisplayedBoolCallBack_ = null;
        public ClosePromptIfDisplayedBoolDelegate ClosePromptIfDisplayedBoolCallBack
        {
            set{closePromptIfDisplayedBoolCallBack_ = value;}           
        }
        /// <summary>
        /// Both ClosePromptIfDisplayed overloads record the same method name; this one stores
        /// {dontGoBackToNavigationMenu}, the parameterless one an empty array.
        /// </summary>
        public void ClosePromptIfDisplayed(bool dontGoBackToNavigationMenu)
        {
            if(closePromptIfDisplayedBoolCallBack_ != null)
            {closePromptIfDisplayedBoolCallBack_.Invoke(dontGoBackToNavigationMenu);}
				string methodName="ClosePromptIfDisplayed";
				object[] methodArguments=new object[]{dontGoBackToNavigationMenu};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ClosePromptIfDisplayedDelegate();
        private ClosePromptIfDisplayedDelegate closePromptIfDisplayedCallBack_ = null;
        public ClosePromptIfDisplayedDelegate ClosePromptIfDisplayedCallBack
        {
            set{closePromptIfDisplayedCallBack_ = value;}           
        }
        /// <summary>
        /// Only ClosePromptIfDisplayedCallBack affects this overload; the bool overload's callback
        /// does not fire here.
        /// </summary>
        public void ClosePromptIfDisplayed()
        {
            if(closePromptIfDisplayedCallBack_ != null)
            {closePromptIfDisplayedCallBack_.Invoke();}
				string methodName="ClosePromptIfDisplayed";
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
    }
}
