// Stand-in for the FDT container runtime's DTM list items and DTM proxies: each item keeps one
// DTM instance, created on first open, while its project is open.
using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime.DataStructs;
using StandIn.Devices;

namespace OEMFDTContainer.Runtime
{
    /// <summary>A DTM of a project.</summary>
    public interface IDTMListItem
    {
        string DTMID { get; }

        DTMDeviceTypeInfo DTMDeviceTypeInfo { get; }

        /// <summary>Opens the DTM, creating its instance on first use.</summary>
        IDTMProxy OpenDTM();
    }

    /// <summary>An open handle on a DTM; disposing it releases only the handle.</summary>
    public interface IDTMProxy : IDisposable
    {
        string DTMID { get; }

        /// <summary>The DTM instance.</summary>
        object FDTDTM { get; }

        /// <summary>The DTM's function description XML.</summary>
        string FDTXmlFunctions { get; }

        /// <summary>Asks the DTM to run a function.</summary>
        bool InvokeFunction(string functionId);

        /// <summary>Takes the DTM offline.</summary>
        void GoOffline(bool force);
    }

    /// <summary>A project's DTM: its ID, device type, stored parameters and, once opened, its instance.</summary>
    internal sealed class DTMListItem : IDTMListItem
    {
        private readonly DTMList owner;
        private List<KeyValuePair<string, string>> storedParameters;
        private CatalogDtm dtm;

        internal DTMListItem(DTMList owner, string dtmId, DeviceTypeEntry entry, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            this.owner = owner;
            DTMID = dtmId;
            Entry = entry;
            DTMDeviceTypeInfo = new DTMDeviceTypeInfo(entry.Info);
            storedParameters = new List<KeyValuePair<string, string>>(parameters);
        }

        public string DTMID { get; private set; }

        public DTMDeviceTypeInfo DTMDeviceTypeInfo { get; private set; }

        internal DeviceTypeEntry Entry { get; private set; }

        /// <summary>Current parameter values: the instance's if it exists, else the stored ones.</summary>
        internal IList<KeyValuePair<string, string>> CurrentParameters
        {
            get { return dtm != null ? dtm.Parameters : storedParameters; }
        }

        public IDTMProxy OpenDTM()
        {
            GetInstance();
            return new DTMProxy(this);
        }

        /// <summary>Returns the DTM instance, creating it from the stored parameters if needed.</summary>
        internal CatalogDtm GetInstance()
        {
            if (dtm == null)
            {
                dtm = new CatalogDtm(DTMID, Entry, owner);
                dtm.Load(storedParameters);
            }
            return dtm;
        }

        /// <summary>Keeps the instance's parameters and releases it, closing its window.</summary>
        internal void Release()
        {
            if (dtm != null)
            {
                storedParameters = new List<KeyValuePair<string, string>>(dtm.Parameters);
                CatalogDtm released = dtm;
                dtm = null;
                released.CloseRequest(true);
            }
        }
    }

    /// <summary>Handle on a list item's DTM instance.</summary>
    internal sealed class DTMProxy : IDTMProxy
    {
        private readonly DTMListItem item;
        private bool disposed;

        internal DTMProxy(DTMListItem item)
        {
            this.item = item;
        }

        public string DTMID
        {
            get { return item.DTMID; }
        }

        public object FDTDTM
        {
            get { return Live().GetInstance(); }
        }

        public string FDTXmlFunctions
        {
            get { return Live().Entry.FunctionsXml; }
        }

        public bool InvokeFunction(string functionId)
        {
            return Live().GetInstance().RunFunction(functionId);
        }

        public void GoOffline(bool force)
        {
            Live().GetInstance().GoOffline();
        }

        public void Dispose()
        {
            disposed = true;
        }

        private DTMListItem Live()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("IDTMProxy");
            }
            return item;
        }
    }
}
