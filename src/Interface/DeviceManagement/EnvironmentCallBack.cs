using OEMFDTContainer.Runtime.Callbacks;
using PowerSuite.ApplicationBase.Interface.Services;

namespace PowerSuite.ApplicationBase.Interface.DeviceManagement
{
    /// <summary>
    /// The container environment of a project over its database. The DTMs of the project reach
    /// the GUI through the callback set by SetDefaultEnviromentCallBack; until then there is none.
    /// </summary>
    public class EnvironmentCallBack : IEnvironment
    {
        private readonly IDBAdapter dbAdapter;
        private IEnvironmentGui environmentGui;

        public EnvironmentCallBack(IDBAdapter dbAdapter)
        {
            this.dbAdapter = dbAdapter;
        }

        public IEnvironmentGui EnvironmentGui
        {
            get { return environmentGui; }
        }

        public void SetDefaultEnviromentCallBack(IEnvironmentGui callBack)
        {
            environmentGui = callBack;
        }
    }
}
