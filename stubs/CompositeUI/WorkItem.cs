// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Holds the objects, services, workspaces and event topics of one part of the application.
    /// </summary>
    public class WorkItem
    {
        /// <summary>
        /// Creates an empty work item. Its services answer for <see cref="WorkItem"/> with itself.
        /// </summary>
        public WorkItem()
        {
            Items = new BuiltObjectCollection(this);
            SmartParts = new BuiltObjectCollection(this);
            Services = new ServiceCollection(this);
            Workspaces = new WorkspaceCollection();
            EventTopics = new EventTopicCollection();
        }

        /// <summary>Raised by <see cref="Activate"/>.</summary>
        public event EventHandler Activated;

        /// <summary>Raised by <see cref="Deactivate"/>.</summary>
        public event EventHandler Deactivated;

        /// <summary>Objects built for this work item.</summary>
        public BuiltObjectCollection Items { get; private set; }

        /// <summary>Views built for this work item.</summary>
        public BuiltObjectCollection SmartParts { get; private set; }

        /// <summary>Services by the type they are registered as.</summary>
        public ServiceCollection Services { get; private set; }

        /// <summary>Workspaces by name.</summary>
        public WorkspaceCollection Workspaces { get; private set; }

        /// <summary>Event topics by name.</summary>
        public EventTopicCollection EventTopics { get; private set; }

        /// <summary>Raises <see cref="Activated"/>.</summary>
        public void Activate()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises <see cref="Deactivated"/>.</summary>
        public void Deactivate()
        {
            Deactivated?.Invoke(this, EventArgs.Empty);
        }
    }
}
