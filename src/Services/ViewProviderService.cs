/*
 * Combines registered IViewProvider instances into one provider. GetView asks them in registration
 * order and returns the view from the first one that reports the name as existing, while Exists is
 * true if any of them does. Registering the same provider twice throws instead of adding it again.
 */
using System;
using System.Collections.Generic;
using PowerSuite.ApplicationBase.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace PowerSuite.ApplicationBase.Module.Services
{
    [Service(typeof(IViewProviderService))]
        public class ViewProviderService : IViewProviderService, IViewProvider
        {
            /// <summary>
            /// Order matters: providers registered earlier win when several know the same view
            /// name.
            /// </summary>
            private readonly List<IViewProvider> viewProviders = new List<IViewProvider>();

            #region IViewProvider Members

            /// <summary>
            /// Returns null when no registered provider knows the name, including when none is
            /// registered.
            /// </summary>
            public Type GetView(string viewName)
            {
                foreach (IViewProvider viewProvider in this.viewProviders)
                {
                    if (viewProvider.Exists(viewName))
                    {
                        return viewProvider.GetView(viewName);
                    }
                }

                return null;
            }

            public bool Exists(string viewName)
            {
                foreach (IViewProvider viewProvider in this.viewProviders)
                {
                    if (viewProvider.Exists(viewName))
                    {
                        return true;
                    }
                }

                return false;
            }
            #endregion
            #region IViewProviderService Members

            public void RegisterView<T>(string viewName) 
            {
                throw new NotImplementedException();
            }

            #endregion

            /// <summary>
            /// Duplicates are detected with List.Contains, so provider equality decides. A repeated
            /// provider throws rather than returning false, and any accepted provider returns true.
            /// </summary>
            public bool RegisterProvider(IViewProvider provider)
            {
                if (this.viewProviders.Contains(provider))
                {
                    throw new Exception("Provider Allready Registered");
                }

                this.viewProviders.Add(provider);

                return true;
            }

    }
}
