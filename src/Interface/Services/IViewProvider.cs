using System;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Knows the view types of some view names.
    /// </summary>
    public interface IViewProvider
    {
        bool Exists(string viewName);

        Type GetView(string viewName);
    }
}
