using Microsoft.Practices.CompositeUI;

namespace PowerSuite.Infrastructure.Interface
{
    /// <summary>
    /// Base of the presenters of a view.
    /// </summary>
    public abstract class Presenter<TView>
    {
        public TView View { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        protected virtual void CloseView()
        {
        }
    }
}
