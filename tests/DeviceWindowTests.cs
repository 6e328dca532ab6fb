using OEMFDTContainer.Runtime;
using Microsoft.Practices.CompositeUI.SmartParts;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.DeviceManagement;
using PowerSuite.ApplicationBase.Module.Helpers;
using PowerSuite.ApplicationBase.Module.Views;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class DeviceWindowTests
    {
        [Fact]
        public void DeviceManagerRoutesWindowToRegisteredController()
        {
            TestHost host = new TestHost();
            DeviceManager manager = new DeviceManager();
            RuntimeFrame runtime = host.RootWorkItem.Services.Get<IfdtContainerService>().FdtContainer;
            IFrameProject frameProject = runtime.CreateProject(host.ProjectPath, manager, Loglistener.Instance);
            IDTMListItem item = frameProject.DTMs.AddDTM(new DTMDeviceTypeInfo(host.DeviceType("MotorDrive")));
            DeviceController controller = host.RootWorkItem.Items.AddNew<DeviceController>();
            controller.Run();
            bool activated = false;
            controller.DeviceActivated += (s, e) => activated = true;
            manager.RegisterDevice(item.DTMID, controller);

            using (IDTMProxy proxy = item.OpenDTM())
            {
                Assert.True(proxy.InvokeFunction("2"));
            }

            IWorkspace layout = host.RootWorkItem.Workspaces["LayoutWorkspace"];
            DeviceView view = Assert.IsType<DeviceView>(Assert.Single(layout.SmartParts));
            Assert.Equal("Drive 1", view.Controls.Find("Tag", true)[0].Text);
            MessageBoxAnswer.Next("Cancel");
            layout.Close(view);
            Assert.Single(layout.SmartParts);
            MessageBoxAnswer.Next("No");
            layout.Close(view);
            Assert.Empty(layout.SmartParts);
            host.RootWorkItem.Activate();
            Assert.True(activated);
        }
    }
}
