using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;

namespace PowerSuite.ApplicationBase.Interface.ProjectManagement
{
    /// <summary>
    /// Base of the device wrappers. The wrapped list item gives the id, and proxies registered per
    /// type give the device's implementations, such as its property provider.
    /// </summary>
    public abstract class LogicalDevice : ILogicalDevice
    {
        private readonly IDTMListItem dtmListItem;
        private readonly Dictionary<Type, object> proxies = new Dictionary<Type, object>();

        protected LogicalDevice(IDTMListItem dtmListItem)
        {
            this.dtmListItem = dtmListItem;
        }

        public IDTMListItem DTMListItem
        {
            get { return dtmListItem; }
        }

        /// <summary>
        /// The DTM ID of the wrapped item.
        /// </summary>
        public string Id
        {
            get { return dtmListItem.DTMID; }
        }

        /// <summary>
        /// A later registration for the same type replaces the earlier one.
        /// </summary>
        public void RegisterProxy(Type type, object proxy)
        {
            proxies[type] = proxy;
        }

        /// <summary>
        /// The proxy registered for T, or the default of T when none is.
        /// </summary>
        public T GetImplementationProxy<T>()
        {
            object proxy;
            return proxies.TryGetValue(typeof(T), out proxy) ? (T)proxy : default(T);
        }

        public virtual IPropertyProvider GetPropertyProvider()
        {
            return GetImplementationProxy<IPropertyProvider>();
        }

        public virtual bool IsSchneiderDevice()
        {
            return false;
        }

        /// <summary>
        /// Asks the device's DTM to run the function.
        /// </summary>
        public void ExecuteFunction(string functionId)
        {
            using (IDTMProxy proxy = dtmListItem.OpenDTM())
            {
                proxy.InvokeFunction(functionId);
            }
        }
    }
}
