/*
 * Checks the view provider service of a freshly started host: registered providers are asked in
 * turn for a view name, and registering one provider instance twice fails. Provider maps view
 * names to view types and serves as a minimal IViewProvider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PowerSuite.ApplicationBase.Interface.Services;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class ViewProviderServiceTests
    {
        [Fact]
        public void RegisteredProvidersAnswerLookUpsInRegistrationOrder()
        {
            // A new host per test gives each test its own service, so providers registered in one
            // test never answer lookups in another.
            IViewProviderService service = new TestHost().RootWorkItem.Services.Get<IViewProviderService>();
            Assert.True(service.RegisterProvider(new Provider { { "Device", typeof(Form) } }));
            service.RegisterProvider(new Provider { { "Device", typeof(Button) }, { "Layout", typeof(Label) } });
            IViewProvider views = (IViewProvider)service;

            // Both providers map Device, and the first one registered wins; Layout is found only
            // in the second.
            Assert.Equal(typeof(Form), views.GetView("Device"));
            Assert.Equal(typeof(Label), views.GetView("Layout"));
            Assert.True(views.Exists("Layout"));
            // Provider's indexer throws on a missing key, so this passes only if the service
            // checks Exists before calling GetView.
            Assert.Null(views.GetView("Unknown"));
            Assert.False(views.Exists("Unknown"));
        }

        [Fact]
        public void ProviderRegisteredTwiceThrows()
        {
            IViewProviderService service = new TestHost().RootWorkItem.Services.Get<IViewProviderService>();
            Provider provider = new Provider { { "Device", typeof(Form) } };
            service.RegisterProvider(provider);

            // Assert.Throws demands exactly Exception, not a subclass; a new empty instance is
            // still accepted afterwards.
            Assert.Throws<Exception>(() => service.RegisterProvider(provider));
            Assert.True(service.RegisterProvider(new Provider()));
        }

        private sealed class Provider : Dictionary<string, Type>, IViewProvider
        {
            public bool Exists(string viewName)
            {
                return ContainsKey(viewName);
            }

            public Type GetView(string viewName)
            {
                return this[viewName];
            }
        }
    }
}
