/*
 * Generic logical device that opens its DTM once in the constructor and keeps the resulting
 * IDTMProxy for its lifetime. GetPropertyProvider asks the base for its IPropertyProvider
 * implementation proxy.
 */
using OEMFDTContainer.Runtime;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;

namespace PowerSuite.ApplicationBase.Module.ProjectManagement
{
    public class SchneiderLogicalDevice : GenericLogicalDevice
    {
        #region field member(s)
        /// <summary>
        /// Opened once per instance and never disposed by this class, so the DTM stays open while
        /// the object lives.
        /// </summary>
        private readonly IDTMProxy proxy = null;
        #endregion //field member(s)

        #region Constructor(s)
        public SchneiderLogicalDevice(IDTMListItem dtmListItem)
            : base(dtmListItem)
        {
            // OpenDTM runs during construction, so creating the object opens the DTM even if no
            // property provider is ever requested.
            this.proxy = dtmListItem.OpenDTM();
           
            #region Register the Proprty and Function Interface
            object fdtDTM = this.proxy.FDTDTM;            
            #endregion //Register the Proprty and Function Interface
        }
        #endregion //Constructor(s)

        #region AddInterface(s)Override
        /// <summary>
        /// GetPropertyProvider
        /// </summary>
        public override IPropertyProvider GetPropertyProvider()
        {
            // Null when no property provider is registered.
            return this.GetImplementationProxy<IPropertyProvider>();
        }
        #endregion //AddInterface(s)Override
    }
}
