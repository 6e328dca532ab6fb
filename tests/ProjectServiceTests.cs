using System.Collections.Generic;
using PowerSuite.ApplicationBase.Interface.Services;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class ProjectServiceTests
    {
        [Fact]
        public void CreateProjectWithFirstDevice()
        {
            TestHost host = new TestHost();
            List<string> topics = new List<string>();
            foreach (string topic in new[] { "ProjectCreated", "DeviceAdded", "ActiveDeviceChanged", "ProjectActive", "ProjectDirty" })
            {
                host.RootWorkItem.EventTopics[topic].Fired += (s, e) => topics.Add(topic);
            }

            Assert.True(host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive")));

            Assert.Equal(host.ProjectPath, host.Projects.Project.Name);
            Assert.Same(host.Projects.Project, host.Projects.ActiveProject);
            Assert.Same(host.Projects.Project.Machine.Devices[0], host.Projects.ActiveNode);
            Assert.True(host.Projects.IsDirty);
            Assert.Equal(new[] { "ProjectCreated", "ProjectDirty", "DeviceAdded", "ProjectDirty", "ActiveDeviceChanged", "ProjectCreated", "ProjectActive", "ProjectDirty" }, topics);
        }
    }
}
