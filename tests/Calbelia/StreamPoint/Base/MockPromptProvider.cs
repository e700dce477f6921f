using System;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Base
{
    /// <summary>
    /// Mock of the prompt provider recording every call as an execution step.
    /// </summary>
    public class MockPromptProvider : AbstractMock, IPromptProvider
    {

        #region callback delegates

        /// <summary>
        /// Delegate definition for Dispose method.
        /// </summary>
        public delegate void DisposeDelegate();

        /// <summary>
        /// Delegate definition for CloseCurrentPrompt method.
        /// </summary>
        /// <param name="type">Type of the prompt (auto closing or not).</param>
        public delegate void CloseCurrentPromptPromptTypeDelegate(PromptType type);

        /// <summary>
        /// Delegate definition for CloseCurrentPrompt method.
        /// </summary>
        public delegate void CloseCurrentPromptDelegate();

        /// <summary>
        /// Delegate definition for CreatePrompt method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="promptSubType">The subtype of the prompt.</param>
        /// <returns>A normal client prompt. (Java equivalent client)</returns>
        public delegate IPromptBox CreatePromptStringStringPromptSubTypeDelegate(string title, string message, PromptSubType promptSubType);

        /// <summary>
        /// Delegate definition for CreatePrompt method.
        /// </summary>
        /// <param name="inlineMessage">Whether to try to inline the message or not.</param>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="promptSubType">The subtype of the prompt.</param>
        /// <returns>A normal client prompt. (Java equivalent client)</returns>
        public delegate IPromptBox CreatePromptBoolStringStringPromptSubTypeDelegate(bool inlineMessage, string title, string message, PromptSubType promptSubType);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationStringStringDelegate(string title, string message);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="timeout">Number of seconds (when greater than 0) for the prompt to be displayed before closing itself. 0 means infinity.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationStringStringIntDelegate(string title, string message, int timeout);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="isInterruptible">Whether to skip the prompt using direct commands.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationStringStringBoolDelegate(string title, string message, bool isInterruptible);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="timeout">Number of seconds (when greater than 0) for the prompt to be displayed before closing itself. 0 means infinity.</param>
        /// <param name="isInterruptible">Whether to skip the prompt using direct commands.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationStringStringIntBoolDelegate(string title, string message, int timeout, bool isInterruptible);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="inlineMessage">Whether to try to inline the message or not.</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationBoolStringStringDelegate(bool inlineMessage, string title, string message);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="inlineMessage">Whether to try to inline the message or not.</param>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="timeout">Number of seconds (when greater than 0) for the prompt to be displayed before closing itself. 0 means infinity.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationBoolStringStringIntDelegate(bool inlineMessage, string title, string message, int timeout);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="inlineMessage">Whether to try to inline the message or not.</param>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="isInterruptible">Whether to skip the prompt using direct commands.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationBoolStringStringBoolDelegate(bool inlineMessage, string title, string message, bool isInterruptible);

        /// <summary>
        /// Delegate definition for CreateNotification method.
        /// </summary>
        /// <param name="inlineMessage">Whether to try to inline the message or not.</param>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="timeout">Number of seconds (when greater than 0) for the prompt to be displayed before closing itself. 0 means infinity.</param>
        /// <param name="isInterruptible">Whether to skip the prompt using direct commands.</param>
        /// <returns>A notification client prompt. (Java equivalent "notification")</returns>
        public delegate IPromptBox CreateNotificationBoolStringStringIntBoolDelegate(bool inlineMessage, string title, string message, int timeout, bool isInterruptible);

        /// <summary>
        /// Delegate definition for CreateWaiting method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <returns>A waiting client prompt. (Java equivalent "filler")</returns>
        public delegate IPromptBox CreateWaitingStringStringDelegate(string title, string message);

        /// <summary>
        /// Delegate definition for CreateWaiting method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="timeout">Number of seconds (when greater than 0) for the prompt to be displayed before closing itself. 0 means infinity.</param>
        /// <returns>A waiting client prompt. (Java equivalent "filler")</returns>
        public delegate IPromptBox CreateWaitingStringStringIntDelegate(string title, string message, int timeout);

        /// <summary>
        /// Delegate definition for CreateWaiting method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="isInterruptible">Whether to skip the prompt using direct commands.</param>
        /// <returns>A waiting client prompt. (Java equivalent "filler")</returns>
        public delegate IPromptBox CreateWaitingStringStringBoolDelegate(string title, string message, bool isInterruptible);

        /// <summary>
        /// Delegate definition for CreateWaiting method.
        /// </summary>
        /// <param name="title">Titlebar of the prompt</param>
        /// <param name="message">The text body of the prompt.</param>
        /// <param name="timeout">Number of seconds (when greater than 0) for the prompt to be displayed before closing itself. 0 means infinity.</param>
        /// <param name="isInterruptible">Whether to skip the prompt using direct commands.</param>
        /// <returns>A waiting client prompt. (Java equivalent "filler")</returns>
        public delegate IPromptBox CreateWaitingStringStringIntBoolDelegate(string title, string message, int timeout, bool isInterruptible);

        /// <summary>
        /// Delegate definition for CreatePCControlMode method.
        /// </summary>
        /// <returns>A PC mode client prompt.</returns>
        public delegate IPromptBox CreatePCControlModeDelegate();

        /// <summary>
        /// Delegate definition for CreateNowPlaying method.
        /// </summary>
        /// <returns>A Now Playing client prompt.</returns>
        public delegate IPromptBox CreateNowPlayingDelegate();

        /// <summary>
        /// Delegate definition for CreateNowPlaying method.
        /// </summary>
        /// <param name="message">The payload of the Now Playing prompt.</param>
        /// <returns>A Now Playing client prompt.</returns>
        public delegate IPromptBox CreateNowPlayingStringDelegate(string message);

        #endregion

        #region callback interface

        #region callback members

        /// <summary>
        /// All callbacks start unset, so a fresh mock returns null from every Create method.
        /// </summary>
        private DisposeDelegate disposeCallBack_ = null;
        private CloseCurrentPromptPromptTypeDelegate closeCurrentPromptPromptTypeCallBack_ = null;
        private CloseCurrentPromptDelegate closeCurrentPromptCallBack_ = null;
        private CreatePromptStringStringPromptSubTypeDelegate createPromptStringStringPromptSubTypeCallBack_ = null;
        private CreatePromptBoolStringStringPromptSubTypeDelegate createPromptBoolStringStringPromptSubTypeCallBack_ = null;
        private CreateNotificationStringStringDelegate createNotificationStringStringCallBack_ = null;
        private CreateNotificationStringStringIntDelegate createNotificationStringStringIntCallBack_ = null;
        private CreateNotificationStringStringBoolDelegate createNotificationStringStringBoolCallBack_ = null;
        private CreateNotificationStringStringIntBoolDelegate createNotificationStringStringIntBoolCallBack_ = null;
        private CreateNotificationBoolStringStringDelegate createNotificationBoolStringStringCallBack_ = null;
        private CreateNotificationBoolStringStringIntDelegate createNotificationBoolStringStringIntCallBack_ = null;
        private CreateNotificationBoolStringStringBoolDelegate createNotificationBoolStringStringBoolCallBack_ = null;
        private CreateNotificationBoolStringStringIntBoolDelegate createNotificationBoolStringStringIntBoolCallBack_ = null;
        private CreateWaitingStringStringDelegate createWaitingStringStringCallBack_ = null;
        private CreateWaitingStringStringIntDelegate createWaitingStringStringIntCallBack_ = null;
        private CreateWaitingStringStringBoolDelegate createWaitingStringStringBoolCallBack_ = null;
        private CreateWaitingStringStringIntBoolDelegate createWaitingStringStringIntBoolCallBack_ = null;
        private CreatePCControlModeDelegate createPCControlModeCallBack_ = null;
        private CreateNowPlayingDelegate createNowPlayingCallBack_ = null;
        private CreateNowPlayingStringDelegate createNowPlayingStringCallBack_ = null;

        #endregion

        #region callback properties

        /// <summary>
        /// Callback properties are write-only; assigning null turns a callback off again, and the
        /// next call records with no result.
        /// </summary>
        public DisposeDelegate DisposeCallBack
        {
            set { this.disposeCallBack_ = value; }
        }

        public CloseCurrentPromptPromptTypeDelegate CloseCurrentPromptPromptTypeCallBack
        {
            set { this.closeCurrentPromptPromptTypeCallBack_ = value; }
        }

        public CloseCurrentPromptDelegate CloseCurrentPromptCallBack
        {
            set { this.closeCurrentPromptCallBack_ = value; }
        }

        public CreatePromptStringStringPromptSubTypeDelegate CreatePromptStringStringPromptSubTypeCallBack
        {
            set { this.createPromptStringStringPromptSubTypeCallBack_ = value; }
        }

        public CreatePromptBoolStringStringPromptSubTypeDelegate CreatePromptBoolStringStringPromptSubTypeCallBack
        {
            set { this.createPromptBoolStringStringPromptSubTypeCallBack_ = value; }
        }

        public CreateNotificationStringStringDelegate CreateNotificationStringStringCallBack
        {
            set { this.createNotificationStringStringCallBack_ = value; }
        }

        public CreateNotificationStringStringIntDelegate CreateNotificationStringStringIntCallBack
        {
            set { this.createNotificationStringStringIntCallBack_ = value; }
        }

        public CreateNotificationStringStringBoolDelegate CreateNotificationStringStringBoolCallBack
        {
            set { this.createNotificationStringStringBoolCallBack_ = value; }
        }

        public CreateNotificationStringStringIntBoolDelegate CreateNotificationStringStringIntBoolCallBack
        {
            set { this.createNotificationStringStringIntBoolCallBack_ = value; }
        }

        public CreateNotificationBoolStringStringDelegate CreateNotificationBoolStringStringCallBack
        {
            set { this.createNotificationBoolStringStringCallBack_ = value; }
        }

        public CreateNotificationBoolStringStringIntDelegate CreateNotificationBoolStringStringIntCallBack
        {
            set { this.createNotificationBoolStringStringIntCallBack_ = value; }
        }

        public CreateNotificationBoolStringStringBoolDelegate CreateNotificationBoolStringStringBoolCallBack
        {
            set { this.createNotificationBoolStringStringBoolCallBack_ = value; }
        }

        public CreateNotificationBoolStringStringIntBoolDelegate CreateNotificationBoolStringStringIntBoolCallBack
        {
            set { this.createNotificationBoolStringStringIntBoolCallBack_ = value; }
        }

        public CreateWaitingStringStringDelegate CreateWaitingStringStringCallBack
        {
            set { this.createWaitingStringStringCallBack_ = value; }
        }

        public CreateWaitingStringStringIntDelegate CreateWaitingStringStringIntCallBack
        {
            set { this.createWaitingStringStringIntCallBack_ = value; }
        }

        public CreateWaitingStringStringBoolDelegate CreateWaitingStringStringBoolCallBack
        {
            set { this.createWaitingStringStringBoolCallBack_ = value; }
        }

        public CreateWaitingStringStringIntBoolDelegate CreateWaitingStringStringIntBoolCallBack
        {
            set { this.createWaitingStringStringIntBoolCallBack_ = value; }
        }

        public CreatePCControlModeDelegate CreatePCControlModeCallBack
        {
            set { this.createPCControlModeCallBack_ = value; }
        }

        public CreateNowPlayingDelegate CreateNowPlayingCallBack
        {
            set { this.createNowPlayingCallBack_ = value; }
        }

        public CreateNowPlayingStringDelegate CreateNowPlayingStringCallBack
        {
            set { this.createNowPlayingStringCallBack_ = value; }
        }

        #endregion



        #region implementation of IPromptProvider

        /// <summary>
        /// Each member runs the test's callback first and records the step afterwards, so an
        /// exception thrown by a callback leaves that call unrecorded.
        /// </summary>
        public void Dispose(){
            // With no callback set, the call is only recorded.
            if (disposeCallBack_ != null) { disposeCallBack_(); }
	        // An empty argument array still records the call, so tests can check it happened and
	        // how often.
	        IExecutionStep step = new ExecutionStep("Dispose", new System.Object[]{});
	        AddExecutionStep(step);
        }

        /// <summary>
        /// This overload and the parameterless one both record under "CloseCurrentPrompt"; only the
        /// recorded arguments tell them apart, here one PromptType versus none.
        /// </summary>
        public void CloseCurrentPrompt(PromptType type){
            if (closeCurrentPromptPromptTypeCallBack_ != null) { closeCurrentPromptPromptTypeCallBack_(type); }
	        IExecutionStep step = new ExecutionStep("CloseCurrentPrompt", new System.Object[]{type});
	        AddExecutionStep(step);
        }

        public void CloseCurrentPrompt(){
            if (closeCurrentPromptCallBack_ != null) { closeCurrentPromptCallBack_(); }
	        IExecutionStep step = new ExecutionStep("CloseCurrentPrompt", new System.Object[]{});
	        AddExecutionStep(step);
        }

        /// <summary>
        /// With no callback set this returns null, so code under test that uses the returned box
        /// needs a callback set first.
        /// </summary>
        public IPromptBox CreatePrompt(string title, string message, PromptSubType promptSubType){
            IPromptBox ret_ = null;
            // The callback's result is both returned and stored in the step, so a test can match
            // the box it handed out against the recorded call.
            if (createPromptStringStringPromptSubTypeCallBack_ != null) { ret_ = createPromptStringStringPromptSubTypeCallBack_(title, message, promptSubType); }
	        IExecutionStep step = new ExecutionStep("CreatePrompt", new System.Object[]{title, message, promptSubType}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        /// <summary>
        /// Same step name as the three-argument overload; the leading bool in the arguments is the
        /// only difference in the record.
        /// </summary>
        public IPromptBox CreatePrompt(bool inlineMessage, string title, string message, PromptSubType promptSubType){
            IPromptBox ret_ = null;
            if (createPromptBoolStringStringPromptSubTypeCallBack_ != null) { ret_ = createPromptBoolStringStringPromptSubTypeCallBack_(inlineMessage, title, message, promptSubType); }
	        IExecutionStep step = new ExecutionStep("CreatePrompt", new System.Object[]{inlineMessage, title, message, promptSubType}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        /// <summary>
        /// All eight CreateNotification overloads record under one name; argument count and order,
        /// for example {title, message, timeout} versus {title, message, isInterruptible}, tell
        /// them apart.
        /// </summary>
        public IPromptBox CreateNotification(string title, string message){
            IPromptBox ret_ = null;
            if (createNotificationStringStringCallBack_ != null) { ret_ = createNotificationStringStringCallBack_(title, message); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{title, message}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        /// <summary>
        /// The timeout is recorded as given; 0 and negative values reach the step unchanged.
        /// </summary>
        public IPromptBox CreateNotification(string title, string message, int timeout){
            IPromptBox ret_ = null;
            if (createNotificationStringStringIntCallBack_ != null) { ret_ = createNotificationStringStringIntCallBack_(title, message, timeout); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{title, message, timeout}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateNotification(string title, string message, bool isInterruptible){
            IPromptBox ret_ = null;
            if (createNotificationStringStringBoolCallBack_ != null) { ret_ = createNotificationStringStringBoolCallBack_(title, message, isInterruptible); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{title, message, isInterruptible}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateNotification(string title, string message, int timeout, bool isInterruptible){
            IPromptBox ret_ = null;
            if (createNotificationStringStringIntBoolCallBack_ != null) { ret_ = createNotificationStringStringIntBoolCallBack_(title, message, timeout, isInterruptible); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{title, message, timeout, isInterruptible}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateNotification(bool inlineMessage, string title, string message){
            IPromptBox ret_ = null;
            if (createNotificationBoolStringStringCallBack_ != null) { ret_ = createNotificationBoolStringStringCallBack_(inlineMessage, title, message); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{inlineMessage, title, message}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateNotification(bool inlineMessage, string title, string message, int timeout){
            IPromptBox ret_ = null;
            if (createNotificationBoolStringStringIntCallBack_ != null) { ret_ = createNotificationBoolStringStringIntCallBack_(inlineMessage, title, message, timeout); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{inlineMessage, title, message, timeout}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateNotification(bool inlineMessage, string title, string message, bool isInterruptible){
            IPromptBox ret_ = null;
            if (createNotificationBoolStringStringBoolCallBack_ != null) { ret_ = createNotificationBoolStringStringBoolCallBack_(inlineMessage, title, message, isInterruptible); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{inlineMessage, title, message, isInterruptible}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        /// <summary>
        /// Widest overload: five recorded arguments in declaration order, inlineMessage first.
        /// </summary>
        public IPromptBox CreateNotification(bool inlineMessage, string title, string message, int timeout, bool isInterruptible){
            IPromptBox ret_ = null;
            if (createNotificationBoolStringStringIntBoolCallBack_ != null) { ret_ = createNotificationBoolStringStringIntBoolCallBack_(inlineMessage, title, message, timeout, isInterruptible); }
	        IExecutionStep step = new ExecutionStep("CreateNotification", new System.Object[]{inlineMessage, title, message, timeout, isInterruptible}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        /// <summary>
        /// The four CreateWaiting overloads share one step name in the same way as
        /// CreateNotification.
        /// </summary>
        public IPromptBox CreateWaiting(string title, string message){
            IPromptBox ret_ = null;
            if (createWaitingStringStringCallBack_ != null) { ret_ = createWaitingStringStringCallBack_(title, message); }
	        IExecutionStep step = new ExecutionStep("CreateWaiting", new System.Object[]{title, message}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateWaiting(string title, string message, int timeout){
            IPromptBox ret_ = null;
            if (createWaitingStringStringIntCallBack_ != null) { ret_ = createWaitingStringStringIntCallBack_(title, message, timeout); }
	        IExecutionStep step = new ExecutionStep("CreateWaiting", new System.Object[]{title, message, timeout}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateWaiting(string title, string message, bool isInterruptible){
            IPromptBox ret_ = null;
            if (createWaitingStringStringBoolCallBack_ != null) { ret_ = createWaitingStringStringBoolCallBack_(title, message, isInterruptible); }
	        IExecutionStep step = new ExecutionStep("CreateWaiting", new System.Object[]{title, message, isInterruptible}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateWaiting(string title, string message, int timeout, bool isInterruptible){
            IPromptBox ret_ = null;
            if (createWaitingStringStringIntBoolCallBack_ != null) { ret_ = createWaitingStringStringIntBoolCallBack_(title, message, timeout, isInterruptible); }
	        IExecutionStep step = new ExecutionStep("CreateWaiting", new System.Object[]{title, message, timeout, isInterruptible}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreatePCControlMode(){
            IPromptBox ret_ = null;
            if (createPCControlModeCallBack_ != null) { ret_ = createPCControlModeCallBack_(); }
	        IExecutionStep step = new ExecutionStep("CreatePCControlMode", new System.Object[]{}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        public IPromptBox CreateNowPlaying(){
            IPromptBox ret_ = null;
            if (createNowPlayingCallBack_ != null) { ret_ = createNowPlayingCallBack_(); }
	        IExecutionStep step = new ExecutionStep("CreateNowPlaying", new System.Object[]{}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        /// <summary>
        /// Records the message even when it is null, as the single element of the argument array.
        /// </summary>
        public IPromptBox CreateNowPlaying(string message){
            IPromptBox ret_ = null;
            if (createNowPlayingStringCallBack_ != null) { ret_ = createNowPlayingStringCallBack_(message); }
	        IExecutionStep step = new ExecutionStep("CreateNowPlaying", new System.Object[]{message}, ret_);
	        AddExecutionStep(step);
	        return ret_;
        }

        #endregion

        #endregion
    }

}
