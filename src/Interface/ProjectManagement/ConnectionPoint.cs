using OEMFDTContainer.Runtime;

namespace PowerSuite.ApplicationBase.Interface.ProjectManagement
{
    /// <summary>
    /// Base of the connection point wrappers. IsDefault stays false until a caller sets it.
    /// </summary>
    public abstract class ConnectionPoint : IConnectionPoint
    {
        private readonly IDTMListItem dtmListItem;

        protected ConnectionPoint(IDTMListItem dtmListItem)
        {
            this.dtmListItem = dtmListItem;
        }

        public IDTMListItem DTMListItem
        {
            get { return dtmListItem; }
        }

        /// <summary>
        /// The DTM ID of the wrapped item.
        /// </summary>
        public string Id
        {
            get { return dtmListItem.DTMID; }
        }

        public bool IsDefault { get; set; }

        /// <summary>
        /// Takes the connection point's DTM offline.
        /// </summary>
        public void DisConnect(bool force)
        {
            using (IDTMProxy proxy = dtmListItem.OpenDTM())
            {
                proxy.GoOffline(force);
            }
        }
    }
}
