/*
 * Attribute carrying one name, allowed once on any target except generic parameters.
 */
using System;

namespace Calbelia.StreamPoint.Device.Vmm
{
    [AttributeUsage(AttributeTargets.All & ~AttributeTargets.GenericParameter)]
    public class MonitorCollectionAttribute : Attribute
    {
        public string Name;

        public MonitorCollectionAttribute(string name)
        {
            Name = name;
        }
    }
}
