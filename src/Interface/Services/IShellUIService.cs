using System;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// The main window of the application.
    /// </summary>
    public interface IShellUIService
    {
        void RefreshMainClientArea();

        IntPtr GetShellHandle();
    }
}
