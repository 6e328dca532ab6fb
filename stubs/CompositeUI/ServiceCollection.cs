// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Services of a work item, each under the one type it is registered as.
    /// </summary>
    public class ServiceCollection
    {
        private readonly WorkItem workItem;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem workItem)
        {
            this.workItem = workItem;
            services.Add(typeof(WorkItem), workItem);
        }

        /// <summary>Registers <paramref name="instance"/> as <typeparamref name="TService"/>.</summary>
        public void Add<TService>(TService instance)
        {
            services.Add(typeof(TService), instance);
        }

        /// <summary>
        /// Builds a <typeparamref name="TService"/> with injection and registers it as
        /// <typeparamref name="TRegisterAs"/>.
        /// </summary>
        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            TService service = (TService)Builder.Build(workItem, typeof(TService));
            Add<TRegisterAs>(service);
            return service;
        }

        /// <summary>The service registered as <typeparamref name="TService"/>, or default.</summary>
        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService));
        }

        /// <summary>The service registered as <paramref name="serviceType"/>, or null.</summary>
        public object Get(Type serviceType)
        {
            object service;
            services.TryGetValue(serviceType, out service);
            return service;
        }
    }
}
