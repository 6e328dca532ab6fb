// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>
    /// A named event that publishers fire and subscribers handle through <see cref="Fired"/>.
    /// </summary>
    public class EventTopic
    {
        /// <summary>Raised by <see cref="Fire"/> with its sender and args.</summary>
        public event EventHandler Fired;

        /// <summary>
        /// Calls every subscribed handler in order of subscription. The work item and scope do not
        /// narrow the subscribers here.
        /// </summary>
        public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
        {
            Fired?.Invoke(sender, e);
        }
    }
}
