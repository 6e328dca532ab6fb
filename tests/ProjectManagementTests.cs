/*
 * Tests logical devices, Machine and Project over a frame project taken from the FDT container,
 * with TestHost supplying the root work item, the project service and named test device types.
 * FrameProject creates a bare frame project directly on the container service, so Machine and
 * Project can be built over it without going through the project service. ListItem is a minimal
 * IDTMListItem that lets a GenericLogicalDevice be built from type info alone, with no DTM behind
 * it.
 */
using System;
using System.Linq;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.DTMCatalogData;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.Helpers;
using PowerSuite.ApplicationBase.Module.ProjectManagement;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class ProjectManagementTests
    {
        /// <summary>
        /// Each call creates a new frame project at the host's project path, using the project
        /// service's environment and the shared Loglistener.
        /// </summary>
        private static IFrameProject FrameProject(TestHost host)
        {
            return host.RootWorkItem.Services.Get<IfdtContainerService>().FdtContainer
                .CreateProject(host.ProjectPath, host.Projects.Environment, Loglistener.Instance);
        }

        [Fact]
        public void StieDevicesAreSchneiderDevicesAndKeepTheirPropertyProvider()
        {
            TestHost host = new TestHost();
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("SoftStarter"));
            ILogicalDevice starter = host.Projects.ActiveNode;
            ILogicalDevice drive = host.Projects.AddDevice(host.DeviceType("MotorDrive"));

            // Assert.IsType both checks the runtime type and returns the value cast, so
            // IsSchneiderDevice can be called on it; the soft starter must count as a Schneider
            // device and the motor drive must not.
            Assert.True(Assert.IsType<GenericLogicalDevice>(starter).IsSchneiderDevice());
            Assert.False(Assert.IsType<GenericLogicalDevice>(drive).IsSchneiderDevice());

            // A new SchneiderLogicalDevice over the same list item starts with no proxy, so it has
            // no property provider until RegisterProxy maps the IPropertyProvider type to an
            // instance; afterwards that very instance is returned.
            SchneiderLogicalDevice schneider = new SchneiderLogicalDevice(starter.DTMListItem);
            Assert.Null(schneider.GetPropertyProvider());
            IPropertyProvider provider = starter.GetPropertyProvider();
            schneider.RegisterProxy(typeof(IPropertyProvider), provider);
            Assert.Same(provider, schneider.GetPropertyProvider());
        }

        [Fact]
        public void DeviceWithoutTypeInfoXmlIsNoSchneiderDevice()
        {
            // Type info built only from names and a DTM type carries no type info XML;
            // IsSchneiderDevice must then answer false instead of failing.
            ListItem item = new ListItem(new DTMDeviceTypeInfo(new DeviceTypeInfo("Unknown", "Unknown", DTMType.dtmTypeDevice)));

            Assert.False(new GenericLogicalDevice(item).IsSchneiderDevice());
        }

        [Fact]
        public void MachineSortsDevicesAndConnectionPointsAndSkipsGenericDtms()
        {
            TestHost host = new TestHost();
            IFrameProject frameProject = FrameProject(host);
            IDTMListItem drive = frameProject.DTMs.AddDTM(new DTMDeviceTypeInfo(host.DeviceType("MotorDrive")));
            IDTMListItem link = frameProject.DTMs.AddDTM(new DTMDeviceTypeInfo(host.DeviceType("SerialLink")));
            DTMImportExportData data = new DTMImportExportData();
            // A GenericDevice DTM is imported from XML into the frame project; the import must
            // succeed so that Machine has a generic DTM to leave out.
            data.ImportFromXML("<DTM deviceType=\"GenericDevice\"/>");
            Assert.NotNull(frameProject.DTMs.ImportDTM(data));

            Machine machine = new Machine(frameProject);

            // Machine must list the drive as its only device and the serial link as its only
            // connection point, skipping the generic DTM in both lists.
            Assert.Equal(new[] { drive.DTMID }, machine.Devices.Select(device => device.Id));
            Assert.Equal(new[] { link.DTMID }, machine.ConnectionPoints.Select(point => point.DTMListItem.DTMID));
        }

        [Fact]
        public void ProjectRefusesTypesOfTheOtherKind()
        {
            TestHost host = new TestHost();
            Project project = new Project(FrameProject(host));

            foreach (string type in new[] { "SerialLink", "GenericDevice" })
            {
                // GenericDevice appears in both loops because it is neither a logical device nor a
                // connection point; the exact error texts are part of what is checked.
                Exception error = Assert.Throws<Exception>(() => project.AddLogicalDevice(host.DeviceType(type)));
                Assert.Equal("Device type is not a logical device.", error.Message);
            }
            foreach (string type in new[] { "MotorDrive", "GenericDevice" })
            {
                Exception error = Assert.Throws<Exception>(() => project.AddConnectionPoint(host.DeviceType(type)));
                Assert.Equal("The specified connectionPoint is not a connection point.", error.Message);
            }
            // Refused types must leave no trace: no DTM is added to the frame project and neither
            // the device nor the connection point list gains an entry.
            Assert.Equal(0, project.ProjectInternal.DTMs.Count());
            Assert.Empty(project.Devices);
            Assert.Empty(project.ConnectionPoints);
        }

        private sealed class ListItem : IDTMListItem
        {
            public ListItem(DTMDeviceTypeInfo info)
            {
                DTMDeviceTypeInfo = info;
            }

            /// <summary>
            /// The id is fixed; the test using this item relies on no other value.
            /// </summary>
            public string DTMID { get { return "unknown"; } }

            public DTMDeviceTypeInfo DTMDeviceTypeInfo { get; private set; }

            public IDTMProxy OpenDTM()
            {
                // Opening a DTM is not supported for this item, so such a call fails with
                // NotSupportedException instead of returning a proxy.
                throw new NotSupportedException();
            }
        }
    }
}
