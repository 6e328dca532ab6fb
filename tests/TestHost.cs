using System;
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

        public DeviceTypeInfo DeviceType(string id)
        {
            return RootWorkItem.Services.Get<IfdtContainerService>().FdtContainer.DeviceCatalog.First(type => type.Id == id);
        }
    }
}
