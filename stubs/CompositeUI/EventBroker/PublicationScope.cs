// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>
    /// Which subscribers a fired topic is meant to reach.
    /// </summary>
    public enum PublicationScope
    {
        /// <summary>Every subscriber.</summary>
        Global,
        /// <summary>Subscribers of the firing work item.</summary>
        WorkItem,
        /// <summary>Subscribers of the firing work item and its children.</summary>
        Descendants
    }
}
