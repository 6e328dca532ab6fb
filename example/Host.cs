/*
 * Builds the root WorkItem in a fixed order: the host's services and two window workspaces first,
 * then the module, whose Load needs those services already present. The started WorkItem is
 * returned to the caller.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module;
using PowerSuite.Infrastructure.Interface.Services;
using SchneiderElectric.Cet.LookAndFeel;

namespace ExampleHost
{
    /// <summary>
    /// The host's start: the root WorkItem with the host's services and workspaces, and the module
    /// loaded into it.
    /// </summary>
    public static class Host
    {
        public static WorkItem Start(Form mainWindow)
        {
            WorkItem rootWorkItem = new WorkItem();
            rootWorkItem.Services.Add<IfdtContainerService>(new FdtContainerService());
            rootWorkItem.Services.Add<IProjectStorageService>(new ProjectStorageService());
            rootWorkItem.Services.Add<IContextService>(new ContextService());
            rootWorkItem.Services.Add<ILookAndFeel>(new LookAndFeel());
            // The shell service keeps the main window, so the module can reach its handle.
            rootWorkItem.Services.Add<IShellUIService>(new ShellUIService(mainWindow));
            rootWorkItem.Services.Add<IMessageBoxService>(new MessageBoxService());
            // This name matches the ShowArea value the frame context gives, the area where DTM
            // windows are shown.
            rootWorkItem.Workspaces.Add(new WindowWorkspace(), "DeviceWorkSpace");
            rootWorkItem.Workspaces.Add(new WindowWorkspace(), "LayoutWorkspace");
            rootWorkItem.Items.AddNew<ApplicationBaseModuleInit>().Load();
            return rootWorkItem;
        }
    }
}
