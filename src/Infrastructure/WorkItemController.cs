using Microsoft.Practices.CompositeUI;

namespace PowerSuite.Infrastructure.Interface
{
    /// <summary>
    /// Base of the controllers that work in a WorkItem.
    /// </summary>
    public abstract class WorkItemController
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public virtual void Run()
        {
        }
    }
}
