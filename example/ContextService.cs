using System.Collections.Generic;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;
using PowerSuite.ApplicationBase.Interface.Services;

namespace ExampleHost
{
    /// <summary>
    /// Holds the contexts by id; the frame's own context "FDT" is there from the start.
    /// </summary>
    public class ContextService : IContextService
    {
        private readonly Dictionary<string, IContext> contexts = new Dictionary<string, IContext>();

        public ContextService()
        {
            RegisterContext(new FrameContext());
        }

        public IContext GetContext(string id)
        {
            IContext context;
            return contexts.TryGetValue(id, out context) ? context : null;
        }

        public void RegisterContext(IContext context)
        {
            contexts[context.Id] = context;
        }
    }

    /// <summary>
    /// The frame's own properties, such as the area where DTM windows are shown.
    /// </summary>
    public class FrameContext : IContext, IPropertyProvider
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>
        {
            { "ShowArea", "DeviceWorkSpace" }
        };

        public string Id
        {
            get { return "FDT"; }
        }

        public IPropertyProvider GetPropertyProvider()
        {
            return this;
        }

        /// <summary>
        /// Null for a property the frame does not have.
        /// </summary>
        public string GetProperty(string propertyID)
        {
            string value;
            return properties.TryGetValue(propertyID, out value) ? value : null;
        }

        /// <summary>
        /// The frame's properties do not change while it runs, so a subscription to one of them is
        /// accepted and never notified.
        /// </summary>
        public bool Subscribe(string propertyID)
        {
            return properties.ContainsKey(propertyID);
        }

        /// <summary>
        /// The frame takes change notices without acting on them.
        /// </summary>
        public int NotifyChange(string source, string propertyID, string value)
        {
            return 0;
        }
    }
}
