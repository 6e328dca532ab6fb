/*
 * Tests PropertyService, the frame-side hub through which device DTMs, the frame context "FDT" and
 * device-tool editors exchange properties and events. Target implements ICetDtmActiveX to record
 * each event it is sent and to report a Dirty value when asked, so the tests can see who is
 * notified and can drive the service's IsDirty. Return codes are checked as numbers: 0 on success,
 * and 4, 8 or 9 in the refused cases each test sets up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.ProjectManagement;
using PowerSuite.ApplicationBase.Module.Services;
using SchneiderElectric.Cet.FrameDtm;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class PropertyServiceTests
    {
        /// <summary>
        /// A device-tool side event sink and editor that records what it is told.
        /// </summary>
        private class Target : ICetDtmActiveX
        {
            /// <summary>
            /// Each entry is stored as "eventId=value", so both the order and the content of
            /// notifications can be compared as strings.
            /// </summary>
            public readonly List<string> Events = new List<string>();
            /// <summary>
            /// Returned when the service asks for "Dirty"; the service reads it as XML when it
            /// computes IsDirty.
            /// </summary>
            public string Dirty;

            public int Event(string sourceID, string eventID, string value)
            {
                Events.Add(eventID + "=" + value);
                return 0;
            }

            public int GetProperty(string propID, out string value)
            {
                // Any other property gives null, still with return code 0.
                value = propID == "Dirty" ? Dirty : null;
                return 0;
            }
        }

        private static PropertyService Service(TestHost host)
        {
            return (PropertyService)host.RootWorkItem.Services.Get<IPropertyService>();
        }

        [Fact]
        public void DevicesAndFrameExchangeProperties()
        {
            TestHost host = new TestHost();
            PropertyService service = Service(host);
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            ILogicalDevice drive = host.Projects.ActiveNode;
            ILogicalDevice starter = host.Projects.AddDevice(host.DeviceType("SoftStarter"));

            // The starter follows the drive's tag.
            Assert.Equal(0, service.RegisterCallback(starter.Id, drive.Id, "Tag"));
            drive.ExecuteFunction("2");
            IWorkspace workspace = host.RootWorkItem.Workspaces["DeviceWorkSpace"];
            Control view = workspace.SmartParts.Cast<Control>().Single();
            // The view's ShowArea control shows the frame's current ShowArea value,
            // DeviceWorkSpace.
            Assert.Equal("DeviceWorkSpace", view.Controls.Find("ShowArea", true)[0].Text);
            Assert.False(service.IsDirty);

            view.Controls.Find("Tag", true)[0].Text = "Pump";
            Assert.Equal("Pump", service.GetProperty(starter.Id, "Tag"));
            Assert.True(service.IsDirty);
            // The starter's property provider must list StartCurrent in its property list buffer.
            Assert.Contains("<Property name=\"StartCurrent\" />", ((DevicePropertyProviderProxy)starter.GetPropertyProvider()).GetPropertyListBuffer());

            // EventUI from "FDT" changes ShowArea, and the open view's control follows the new
            // value.
            Assert.Equal(0, service.EventUI("FDT", "ShowArea", "LayoutWorkspace"));
            Assert.Equal("LayoutWorkspace", view.Controls.Find("ShowArea", true)[0].Text);

            // Closing the window unsubscribes "ShowArea", which drops the editor.
            workspace.Close(view);
            Assert.False(service.IsDirty);
        }

        [Fact]
        public void RegistrationRules()
        {
            TestHost host = new TestHost();
            PropertyService service = Service(host);
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            string drive = host.Projects.ActiveNode.Id;
            Assert.Equal(0, service.RegisterCallback("FDT", drive, "Tag"));
            // A repeated identical registration and a registration on an unknown domain are both
            // answered 8.
            Assert.Equal(8, service.RegisterCallback("FDT", drive, "Tag"));
            Assert.Equal(8, service.RegisterCallback("FDT", "NoSuchDomain", "Tag"));

            // The frame context has no "ButtonPressed", but a device-tool subscription to it is
            // answered 0 without asking.
            Target target = new Target();
            // Subscribing to Colour, which the frame context does not have, returns 8; an event on
            // it returns 9 and reaches no target.
            Assert.Equal(8, service.Subscribe("Editor", "Colour", target));
            Assert.Equal(9, service.Event("FDT", "Colour", "Red"));
            Assert.Empty(target.Events);
            Assert.Equal(0, service.Subscribe("Editor", "ButtonPressed", target));
        }

        [Fact]
        public void NotifyChangeRules()
        {
            TestHost host = new TestHost();
            PropertyService service = Service(host);
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            string drive = host.Projects.ActiveNode.Id;
            // Notifying the frame's Tag returns 9.
            Assert.Equal(9, service.NotifyChange("FDT", "Tag", "Pump"));

            // A subscriber context is told rather than the stored target; the drive's DTM answers 4
            // as it has no such parameter.
            Target deviceTarget = new Target();
            service.Subscribe(drive, "ShowArea", deviceTarget);
            Assert.Equal(4, service.NotifyChange("FDT", "ShowArea", "LayoutWorkspace"));
            // The device target only holds the value sent when it subscribed; the LayoutWorkspace
            // change did not reach it.
            Assert.Equal(new[] { "ShowArea=DeviceWorkSpace" }, deviceTarget.Events);

            // Every subscriber to the property is told.
            Target editor = new Target();
            Target second = new Target();
            service.Subscribe("Editor", "ShowArea", editor);
            service.Subscribe("Second", "ShowArea", second);
            Assert.Equal(0, service.Event("FDT", "ShowArea", "LayoutWorkspace"));
            Assert.Equal("ShowArea=LayoutWorkspace", editor.Events.Last());
            Assert.Equal("ShowArea=LayoutWorkspace", second.Events.Last());
        }

        [Fact]
        public void FramePropertiesAndPresenterRules()
        {
            TestHost host = new TestHost();
            PropertyService service = Service(host);
            string value;
            // The frame's ShowArea reads DeviceWorkSpace with code 0, an unknown property gives
            // code 4 and null, and the two-argument lookup on an unknown domain returns an empty
            // string.
            Assert.Equal(0, service.GetProperty("ShowArea", out value));
            Assert.Equal("DeviceWorkSpace", value);
            Assert.Equal(4, service.GetProperty("Colour", out value));
            Assert.Null(value);
            Assert.Equal(string.Empty, service.GetProperty("NoSuchDomain", "Tag"));

            // "ShowArea" subscribers get the current value at once.
            Target editor = new Target();
            service.Subscribe("Editor", "ShowArea", editor);
            Assert.Equal(new[] { "ShowArea=DeviceWorkSpace" }, editor.Events);

            string activeXId;
            ICetFrameActiveXPresenter presenter;
            // For the editor, the presenter returned is the service itself, with "FDT" as the
            // ActiveX id.
            Assert.Equal(0, service.GetActiveXPresenter("Dtm", "2", editor, out activeXId, out presenter));
            Assert.Equal("FDT", activeXId);
            Assert.Same(service, presenter);
            // IsDirty is true only for a Dirty element whose value attribute is "true"; a Dirty
            // element without that attribute, or another element name, counts as clean.
            editor.Dirty = "<Dirty value=\"true\"/>";
            Assert.True(service.IsDirty);
            editor.Dirty = "<Dirty/>";
            Assert.False(service.IsDirty);
            editor.Dirty = "<Clean value=\"true\"/>";
            Assert.False(service.IsDirty);
            editor.Dirty = "<Dirty value=\"true\"/>";
            // Once the editor has unsubscribed from ShowArea, its dirty report no longer makes the
            // service dirty.
            service.Unsubscribe("Editor", "ShowArea");
            Assert.False(service.IsDirty);
        }
    }
}
