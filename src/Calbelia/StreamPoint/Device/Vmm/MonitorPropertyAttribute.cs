/*
 * Attribute that tags a member for monitoring with a category, an optional display name and a flag
 * saying whether it may be modified. MemoryBlock uses it on its properties.
 */
using System;

namespace Calbelia.StreamPoint.Device.Vmm
{
    [AttributeUsage(AttributeTargets.All & ~AttributeTargets.GenericParameter)]
    public class MonitorPropertyAttribute : Attribute
    {
        public bool CanModify;
        public string Category;
        public string Name;

        // For serialization only
        private MonitorPropertyAttribute()
        {
        }

        /// <summary>
        /// Name stays null with this constructor.
        /// </summary>
        public MonitorPropertyAttribute(string category, bool canModify)
        {
            Category = category;
            CanModify = canModify;
        }

        public MonitorPropertyAttribute(string category, string name, bool canModify)
            : this(category, canModify)
        {
            Name = name;
        }
    }
}
