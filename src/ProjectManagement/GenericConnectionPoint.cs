/*
 * Connection point wrapping one DTM list item. Machine and Project create it for items of type
 * dtmTypeDeviceType.
 */
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using OEMFDTContainer.Runtime;

namespace PowerSuite.ApplicationBase.Module.ProjectManagement
{
    public class GenericConnectionPoint : ConnectionPoint
    {
        #region Constructor(s)
        public GenericConnectionPoint(IDTMListItem dtmListItem)
            : base(dtmListItem)
        { }
        #endregion
    }
}
