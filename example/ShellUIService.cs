/*
 * Gives the module the main window: a synchronous repaint of it and its native handle.
 */
using System;
using System.Windows.Forms;
using PowerSuite.ApplicationBase.Interface.Services;

namespace ExampleHost
{
    /// <summary>
    /// The main window as the module sees it.
    /// </summary>
    public class ShellUIService : IShellUIService
    {
        private readonly Form mainWindow;

        public ShellUIService(Form mainWindow)
        {
            this.mainWindow = mainWindow;
        }

        public void RefreshMainClientArea()
        {
            mainWindow.Refresh();
        }

        public IntPtr GetShellHandle()
        {
            // Reading Handle creates the window handle if it does not exist yet.
            return mainWindow.Handle;
        }
    }
}
