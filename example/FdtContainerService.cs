/*
 * Hands the module the container runtime, and gives the host's startup folder as the schema path.
 */
using System.Windows.Forms;
using OEMFDTContainer.Runtime;
using PowerSuite.ApplicationBase.Interface.Services;

namespace ExampleHost
{
    /// <summary>
    /// Gives the module the container runtime.
    /// </summary>
    public class FdtContainerService : IfdtContainerService
    {
        public RuntimeFrame FdtContainer { get; private set; }

        public string FdtSchemaPath
        {
            get { return Application.StartupPath; }
        }

        /// <summary>
        /// Each call replaces FdtContainer with a new RuntimeFrame; until the first call it is
        /// null.
        /// </summary>
        public void InitializeRuntimeFrame(string configurationPath)
        {
            FdtContainer = new RuntimeFrame();
        }
    }
}
