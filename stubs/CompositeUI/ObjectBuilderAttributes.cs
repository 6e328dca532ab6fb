// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>
    /// Marks the constructor the builder calls.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a public property the builder fills with a newly built instance of its type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CreateNewAttribute : Attribute
    {
    }
}
