/*
 * Registered as the IPropertyService; it also serves as the frame, property server and event
 * target that DTMs call back into. Subscriptions are stored per subscriber, publisher and
 * property. RegisterCallback adds an entry and asks the publisher context's property provider to
 * Subscribe, and NotifyChange fans a change out to each matching subscriber's context, or to its
 * stored ICetEventable target. GetActiveXPresenter remembers the DTM's ActiveX object, which
 * IsDirty and EventUI use, and unsubscribing ShowArea forgets it. ContextService must be injected
 * before any call that looks up a context.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;

using PowerSuite.ApplicationBase.Interface.Services;
using Microsoft.Practices.CompositeUI;
using SchneiderElectric.Cet.FrameDtm;
using System.Xml;

namespace PowerSuite.ApplicationBase.Module.Services
{
    [Service(typeof(IPropertyService))]
    public sealed class PropertyService : IPropertyService, ICetFrame, ICetPropertyServer, ICetEventable, ICetFrameActiveXPresenter
    {
        private IContextService contextService = null;
        private ICetDtmActiveX activeX=null;
        /// <summary>
        /// Holds at most one entry per subscriber, publisher and property triple, keyed by GetKey.
        /// </summary>
        private readonly Dictionary<string, PropertySubsciptionInfo> subscriptions = 
            new Dictionary<string, PropertySubsciptionInfo>();

        [ServiceDependency]
        public IContextService ContextService
        {
            set { contextService = value; }
        }

        #region IPropertyService Members

        public int RegisterCallback(string subscriberDomain, string publisherDomain, string propertyName)
        {
            return RegisterCallback(subscriberDomain, publisherDomain, propertyName, null);
        }
        /// <summary>
        /// Returns 0 or 8. A triple that is already registered returns 8 and leaves the existing
        /// entry untouched.
        /// </summary>
        private int RegisterCallback(string subscriberDomain, string publisherDomain, string propertyName, ICetEventable target)
        {
            PropertySubsciptionInfo item = new PropertySubsciptionInfo(subscriberDomain,publisherDomain,propertyName,target);
            string key = GetKey(subscriberDomain, publisherDomain, propertyName);
            if (this.subscriptions.ContainsKey(key))
            {
                return 8;
            }

            this.subscriptions.Add(key, item);
            if (target != null)
            {
                // A ButtonPressed subscription that has a target is kept and reported as 0 without
                // asking the publisher to Subscribe.
                if (propertyName.Equals("ButtonPressed"))
                {
                    return 0;
                }
            }
            // A missing publisher context or a refused Subscribe returns 8 and drops the entry
            // added above, so a retry with the same triple asks the publisher again.
            IContext publisher = this.contextService.GetContext(publisherDomain);
            if ((publisher != null) && publisher.GetPropertyProvider().Subscribe(propertyName))
            {
                return 0;
            }
            this.subscriptions.Remove(key);
            return 8;
        }

        /// <summary>
        /// Removes the entry if present and returns 0 in both cases, so unregistering an unknown
        /// triple also succeeds.
        /// </summary>
        public int UnRegisterCallback(string subscriberDomain, string publisherDomain, string propertyName)
        {
            string key = GetKey(subscriberDomain, publisherDomain, propertyName);
            if (this.subscriptions.ContainsKey(key))
            {
                this.subscriptions.Remove(key);
            }
            return 0;
        }

        /// <summary>
        /// The publisher domain is fixed to "FDT", which matches how Subscribe registers DTM-side
        /// targets.
        /// </summary>
        public int UnRegisterCallback(string subscriberDomain, string propertyName)
        {
            return this.UnRegisterCallback(subscriberDomain, "FDT", propertyName);
        }

        /// <summary>
        /// Reads the ActiveX Dirty property as XML with a root element named Dirty. For example,
        /// &lt;Dirty value="true"/&gt; gives true, and a missing root or missing attribute gives
        /// false. Any value other than true or false makes bool.Parse throw FormatException.
        /// Without an ActiveX, the result is false.
        /// </summary>
        public bool IsDirty
        {
             get
             {
                 if (activeX!=null)
                 {
                     string dirtyXml;
                     activeX.GetProperty("Dirty", out dirtyXml);

                     if (!string.IsNullOrEmpty(dirtyXml))
                     {
                         XmlDocument xDoc = new XmlDocument();
                         xDoc.LoadXml(dirtyXml);
                         XmlNode xNode = xDoc.SelectSingleNode("Dirty");
                         return bool.Parse(xNode != null && xNode.Attributes["value"] != null ? xNode.Attributes["value"].Value : "false");
                     }
                 }
                 return false;
             }
        }

        /// <summary>
        /// Needs an ActiveX stored by GetActiveXPresenter and not since cleared by a ShowArea
        /// Unsubscribe, because activeX is dereferenced unchecked.
        /// </summary>
        public int EventUI(string sourceId, string eventId, string value)
        {
            return activeX.Event(sourceId, eventId, value);
        }

        /// <summary>
        /// Returns string.Empty when no context exists for the domain. Otherwise it returns the
        /// provider's result, which may be null.
        /// </summary>
        public string GetProperty(string domainId, string property)
        {
            IContext publisher = this.contextService.GetContext(domainId);
            if (publisher != null)
            {
                return publisher.GetPropertyProvider().GetProperty(property);
            }
            return string.Empty;
        }

        public int NotifyChange(string publisherDomain, string propertyName, string value)
        {
            // Every match that has a subscriber context or a target is notified. The result of
            // the last one notified is returned. A copy is walked, since a notified subscriber may
            // register or unregister in turn.
            int result = 9;
            // Matching requires both the property name and the publisher domain to be equal. A
            // subscriber context takes precedence over a stored target.
            foreach (PropertySubsciptionInfo item in new List<PropertySubsciptionInfo>(this.subscriptions.Values))
            {
                if ((item.PropertyID == propertyName) && (item.Publisher == publisherDomain))
                {
                    IContext context = this.contextService.GetContext(item.Subscriber);
                    if (context != null)
                    {
                        result = context.GetPropertyProvider().NotifyChange(publisherDomain, propertyName, value);
                    }
                    else if (item.Target != null)
                    {
                        result = item.Target.Event("FDT", propertyName, value);
                    }
                }
            }
            // 9 when no subscription matched, or no match had a context or a target.
            return result;
        }

        #endregion

        #region Private Method(s)
        /// <summary>
        /// Example: subscriber "A", publisher "FDT" and property "ShowArea" give the key
        /// "A#FDT#ShowArea".
        /// </summary>
        private static string GetKey(string subscriberDomain, string publisherDomain, string propertyName)
        {
            return subscriberDomain + "#" + publisherDomain + "#" + propertyName;
        }
        #endregion

        #region ICetFrame Members
       
        public int GetActiveXPresenter(
            string DtmID, 
            string DtmFuncID, 
            ICetDtmActiveX ActiveX, 
            out string ActiveXID, 
            out ICetFrameActiveXPresenter callback)
        {

            // Always reports the presenter id "FDT" and itself as the callback. The given ActiveX
            // replaces any earlier one, and 0 is returned.
            ActiveXID = "FDT";
            callback = this;
            this.activeX = ActiveX;
            string result;
            ActiveX.GetProperty("PropertyList", out result);
            return 0;
        }

        #endregion

        #region ICetPropertyServer Members

        /// <summary>
        /// Reads from the "FDT" context. Returns 4 with a null value when the provider yields null.
        /// Returns 0 otherwise, including when no "FDT" context exists, in which case value stays
        /// null.
        /// </summary>
        public int GetProperty(string propID, out string value)
        {
            IContext context = contextService.GetContext("FDT");
            value = null;
            if (context != null)
            {
                string result = context.GetPropertyProvider().GetProperty(propID);

                if (result == null)
                {
                    value = null;
                    return 4;
                }
                value = result;
            }
            return 0;
        }

        /// <summary>
        /// For ShowArea, the target is sent the current value straight away, whether or not the
        /// registration succeeded. When no "FDT" context exists, that value is string.Empty.
        /// </summary>
        public int Subscribe(string targetID, string propID, ICetEventable target)
        {
            int result = this.RegisterCallback(targetID, "FDT",  propID, target);
            if ("ShowArea".Equals(propID))
            {
                target.Event("FDT", "ShowArea", this.GetProperty("FDT", "ShowArea"));
            }
            return result;
        }

        /// <summary>
        /// Unsubscribing ShowArea also drops the stored ActiveX, so IsDirty returns false until
        /// GetActiveXPresenter runs again. Always returns 0.
        /// </summary>
        public int Unsubscribe(string targetID, string propID)
        {
            this.UnRegisterCallback(targetID, propID);
            if ("ShowArea".Equals(propID))
            {
                this.activeX = null;
            }
            return 0;
        }

        #endregion

        #region ICetEventable Members

        /// <summary>
        /// An event raised by a DTM is treated as a property change published by sourceID and
        /// fanned out through NotifyChange.
        /// </summary>
        public int Event(string sourceID, string eventID, string value)
        {
            return this.NotifyChange(sourceID, eventID, value);
        }

        #endregion
    }
}
