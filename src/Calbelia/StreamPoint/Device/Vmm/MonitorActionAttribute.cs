using System;

namespace Calbelia.StreamPoint.Device.Vmm
{
    /// <summary>
    /// Declares a command a monitoring tool can offer on the target; several may be stacked on one
    /// target.
    /// </summary>
    [AttributeUsage(AttributeTargets.All & ~AttributeTargets.GenericParameter, AllowMultiple =true)]
    public class MonitorActionAttribute : Attribute
    {		
        public string Text;

        // If MethodToInvoke is null, ObjectToCreate must not be null
        public string MethodToInvoke;

        // If it is null, the method can be invoked without any parameter
        public string MethodParameter;

        // If it is null, can call an instance method or a static method
        public Type ObjectToCreate;

        /// <summary>
        /// Leaves MethodParameter and ObjectToCreate null, so the method is invoked without
        /// parameters.
        /// </summary>
        public MonitorActionAttribute(string text, string methodToInvoke)
        {
            Text = text;
            MethodToInvoke = methodToInvoke;
        }

        public MonitorActionAttribute(string text, string methodToInvoke, Type objectToCreate)
            : this(text, methodToInvoke)
        {
            ObjectToCreate = objectToCreate;
        }

        /// <summary>
        /// The parameter name selects what the monitor passes to the method rather than carrying a
        /// literal value.
        /// </summary>
        public MonitorActionAttribute(string text, string methodToInvoke, string methodParameter)
            : this(text, methodToInvoke)
        {
            MethodParameter = methodParameter; // Can be "Id" or "IdAndStatus"
        }
    }
}
