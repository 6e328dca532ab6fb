/*
 * Plugs into the container's DTM callback interception as a pass-through: it ignores the state
 * machine it is given and returns each container unchanged.
 */
using OEMFDTContainer.Runtime.Callbacks;
using Jigfdt.Fdt100;

namespace PowerSuite.ApplicationBase.Module.DeviceManagement
{
    public class DeviceCallInterceptor : IDTMCallbackInterceptor
    {
        public void SetStatemachine(OEMFDTContainer.Runtime.IDTMStatemachineManipulator stateMachineManipulator)
        {

        }

        public IFdtContainer GetEnvironment(string dtmID, IFdtContainer container)
        {
            return container;
        }
    }
}
