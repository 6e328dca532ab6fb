using OEMFDTContainer.Runtime;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Gives the FDT container runtime that hosts the DTMs.
    /// </summary>
    public interface IfdtContainerService
    {
        RuntimeFrame FdtContainer { get; }

        string FdtSchemaPath { get; }

        /// <summary>
        /// Makes the runtime frame; a null configuration path takes the default configuration.
        /// </summary>
        void InitializeRuntimeFrame(string configurationPath);
    }
}
