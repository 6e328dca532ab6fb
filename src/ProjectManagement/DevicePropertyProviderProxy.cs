/*
 * Exposes one DTM list item as an IPropertyProvider. Each call opens the DTM with OpenDTM inside a
 * using block, casts its FDT object to ICetDtmCore, and forwards property reads, subscriptions and
 * change events to it. The injected property service doubles as the frame callback: it is handed
 * to the DTM when DTM is assigned and passed as the event target in Subscribe. The PropertyService
 * setter therefore has to run before the DTM setter or Subscribe, or a null callback is passed.
 * Every call except the DTM setter needs a non-null dtmHandle, because it is dereferenced without
 * a check.
 */
using System;
using System.Collections.Generic;

using PowerSuite.ApplicationBase.Interface.PropertyManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using OEMFDTContainer.Runtime;
using Microsoft.Practices.CompositeUI;
using SchneiderElectric.Cet.FrameDtm;

namespace PowerSuite.ApplicationBase.Module.ProjectManagement
{
    public class DevicePropertyProviderProxy : IPropertyProvider
    {
        #region fieldmember(s)
        /// <summary>
        /// The property service viewed as ICetFrame. It is null when the service does not implement
        /// that interface.
        /// </summary>
        private ICetFrame frameCallBackHandle = null;
        private IPropertyService propertyService=null;
        private IDTMListItem dtmHandle=null;
        #endregion

        #region Constants
        private const string PROPERTY_LIST = "PropertyList";
        #endregion
        
        #region ServiceDependency(s)
        [ServiceDependency]
        public IPropertyService PropertyService
        {
            set 
            {
                this.propertyService = value;
                // The same object is stored twice: once as the service and once, through an
                // as-cast, as the frame callback given to the DTM.
                this.frameCallBackHandle = this.propertyService as ICetFrame;
            }
        }
        #endregion

        #region Property(s)
        public IDTMListItem DTM
        {
            get { return dtmHandle; }
            // Assigning a non-null item registers frameCallBackHandle with the DTM straight away.
            // Assigning null only clears the handle and registers nothing.
            set { dtmHandle = value;
                    if (dtmHandle != null)
                    {
                        using (IDTMProxy dtm = dtmHandle.OpenDTM())
                        {
                            ICetDtmCore coreDTM = dtm.FDTDTM as ICetDtmCore;
                            if (coreDTM != null)
                            {
                                //Register Callback from DTM side
                                int iResult = coreDTM.SetFrameCallback(dtm.DTMID, this.frameCallBackHandle);
                                if(iResult==0)
                                {
                                    return;
                                }
                            }
                        }
                    }
            }
        }
        #endregion

        #region Constructor(s)
        public DevicePropertyProviderProxy()
        {
            return;
        }

        /// <summary>
        /// Sets dtmHandle directly, bypassing the DTM setter, so no frame callback is registered
        /// with the DTM here.
        /// </summary>
        public DevicePropertyProviderProxy(IDTMListItem dtmListItem)
        {
            this.dtmHandle = dtmListItem;
        }
        #endregion

        #region IPropertyProvider Members

        /// <summary>
        /// Returns string.Empty when the DTM does not implement ICetDtmCore. Otherwise it returns
        /// whatever the DTM writes to the out parameter, which may be null.
        /// </summary>
        public string GetProperty(string propertyID)
        {
            string propValue = string.Empty;           
            using (IDTMProxy dtm = dtmHandle.OpenDTM())
             {
                 ICetDtmCore coreDTM = dtm.FDTDTM as ICetDtmCore;
                 if (coreDTM != null)
                 {
                     coreDTM.GetProperty(propertyID, out propValue);
                 }
             }
            return propValue;
        }
       
        public bool AddProperty(string propertyID, string value)
        {
            throw new NotImplementedException();
        }

        public bool RemoveProperty(string propertyID)
        {
            throw new NotImplementedException();
        }

        public void SetProperty(string propertyID, string value)
        {
            throw new NotImplementedException();
        }

        public bool Subscribe(string propertyID)
        {
            using (IDTMProxy dtm = dtmHandle.OpenDTM())
            {
                ICetDtmCore coreDTM = dtm.FDTDTM as ICetDtmCore;

                if (coreDTM != null)
                {
                    // The explicit cast throws InvalidCastException when the frame callback does
                    // not also implement ICetEventable. A null handle passes through unchanged.
                    coreDTM.Subscribe("FDT", propertyID, (ICetEventable)this.frameCallBackHandle);
                }
            }
            // True is returned whether or not the DTM implemented ICetDtmCore or accepted the
            // subscription.
            return true;
        }

        public bool UnSubscribe(string propertyID)
        {
             using (IDTMProxy dtm = dtmHandle.OpenDTM())
            {
                ICetDtmCore coreDTM = dtm.FDTDTM as ICetDtmCore;

                if (coreDTM != null)
                {
                    coreDTM.Unsubscribe("FDT", propertyID);
                }
            }
            return true;
        }


        /// <summary>
        /// Returns the DTM's Event result. It returns 9 when the DTM is not ICetDtmCore, the same
        /// value PropertyService.NotifyChange returns when nothing was notified.
        /// </summary>
        public int NotifyChange(string source, string propertyID, string value)
        {
            using (IDTMProxy dtm = dtmHandle.OpenDTM())
            {
                ICetDtmCore coreDTM = dtm.FDTDTM as ICetDtmCore;

                if (coreDTM != null)
                {
                    return coreDTM.Event(source, propertyID,value);
                }
            }
            return 9;
        }

        public List<IProperty> Properties()
        {
            return null;
        }

        /// <summary>
        /// Reads the property named PropertyList through GetProperty, so it opens the DTM once and
        /// returns string.Empty when the DTM is not ICetDtmCore.
        /// </summary>
        public string GetPropertyListBuffer()
        {
            return GetProperty(PROPERTY_LIST);
        }
        #endregion
    }
}
