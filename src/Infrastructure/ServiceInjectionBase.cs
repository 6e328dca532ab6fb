using Microsoft.Practices.CompositeUI;

namespace PowerSuite.Infrastructure.Interface
{
    /// <summary>
    /// Base of the classes that work with the services of their WorkItem.
    /// </summary>
    public abstract class ServiceInjectionBase
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
    }
}
