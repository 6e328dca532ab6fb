/*
 * Logical device over one DTM list item that passes the item to the LogicalDevice base and adds
 * nothing of its own.
 */
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using OEMFDTContainer.Runtime;

namespace PowerSuite.ApplicationBase.Module.ProjectManagement
{
    public class STIELogicalDevice : LogicalDevice
    {
        #region Constructor(s)
        public STIELogicalDevice(IDTMListItem dtmListItem)
            : base(dtmListItem)
        { }
        #endregion
    }
}
