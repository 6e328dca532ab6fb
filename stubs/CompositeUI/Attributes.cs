// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Marks a constructor parameter or public property to be filled from the work item's services.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        /// <summary>Whether a missing service is an error rather than null.</summary>
        public bool Required { get; set; }

        /// <summary>The type to look the service up by; null means the declared type.</summary>
        public Type Type { get; set; }
    }

    /// <summary>
    /// Tells which type a service class is meant to be registered as.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        /// <summary>Marks the class as a service registered as <paramref name="registerAs"/>.</summary>
        public ServiceAttribute(Type registerAs)
        {
        }
    }
}
