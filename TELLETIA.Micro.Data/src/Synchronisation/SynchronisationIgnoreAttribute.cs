/*
 * Marks a property that Synchronisable skips when it collects child synchronisables for its graph.
 */
using System;

namespace TELLETIA.Micro.Data.Synchronisation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SynchronisationIgnoreAttribute : Attribute
    {
        public SynchronisationIgnoreAttribute()
        {
        }
    }
}
