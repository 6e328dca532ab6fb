using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExampleHost;
using Microsoft.Practices.CompositeUI;
using OEMFDTContainer.Runtime.DTMCatalogData;
using PowerSuite.ApplicationBase.Interface.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PowerSuite.ApplicationBase.Module.Tests
{
    /// <summary>
    /// The host as the example starts it, with a fresh project folder for each test.
    /// </summary>
    public class TestHost
    {
        public TestHost()
        {
            Shell = new Form();
            RootWorkItem = Host.Start(Shell);
            Projects = RootWorkItem.Services.Get<IProjectService>();
            ProjectPath = Path.Combine(Path.GetTempPath(), "ModuleTests", Guid.NewGuid().ToString("N"));
        }

        public Form Shell { get; private set; }

        public WorkItem RootWorkItem { get; private set; }

        public IProjectService Projects { get; private set; }

        public string ProjectPath { get; private set; }

        /// <summary>
        /// The event args of each firing of the topic from now on.
        /// </summary>
        public List<EventArgs> Record(string topic)
        {
            List<EventArgs> fired = new List<EventArgs>();
            RootWorkItem.EventTopics[topic].Fired += (sender, e) => fired.Add(e);
            return fired;
        }

        /// <summary>
        /// The value of a device's property as its property provider gives it.
        /// </summary>
        public string Property(string deviceId, string property)
        {
            return RootWorkItem.Services.Get<IPropertyService>().GetProperty(deviceId, property);
        }

        public DeviceTypeInfo DeviceType(string id)
        {
            return RootWorkItem.Services.Get<IfdtContainerService>().FdtContainer.DeviceCatalog.First(type => type.Id == id);
        }
    }
}
