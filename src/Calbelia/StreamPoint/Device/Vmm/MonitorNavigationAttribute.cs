/*
 * Attribute carrying one name, allowed once on any target except generic parameters.
 */
using System;

namespace Calbelia.StreamPoint.Device.Vmm
{
    [AttributeUsage(AttributeTargets.All & ~AttributeTargets.GenericParameter)]
    public class MonitorNavigationAttribute : Attribute
    {
        public string Name;

        public MonitorNavigationAttribute(string name)
        {
            Name = name;
        }
    }
}
