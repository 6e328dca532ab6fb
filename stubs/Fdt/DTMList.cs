// Stand-in for the FDT container runtime's DTM list: the DTMs of one project and the events
// they raise.
using System;
using System.Collections;
using System.Collections.Generic;
using OEMFDTContainer.Runtime.DTMCatalogData;
using OEMFDTContainer.Runtime.Exceptions;
using StandIn.Devices;

namespace OEMFDTContainer.Runtime.DataStructs
{
    /// <summary>The DTMs of one project.</summary>
    public class DTMList : IEnumerable<IDTMListItem>
    {
        private readonly List<DTMListItem> items = new List<DTMListItem>();

        internal DTMList(FrameProject project)
        {
            Project = project;
            Events = new DTMListEvents();
        }

        /// <summary>Events raised by the DTMs of this list.</summary>
        public DTMListEvents Events { get; private set; }

        internal FrameProject Project { get; private set; }

        internal IList<DTMListItem> Items
        {
            get { return items; }
        }

        /// <summary>Number of DTMs.</summary>
        public int Count()
        {
            return items.Count;
        }

        /// <summary>Adds a new DTM of a catalog device type, with a new DTM ID and default parameters.</summary>
        public IDTMListItem AddDTM(DTMDeviceTypeInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            DeviceTypeEntry entry = Project.Runtime.GetEntry(info.DeviceTypeInfo.Id);
            return Add(Guid.NewGuid().ToString(), entry, entry.Parameters);
        }

        /// <summary>
        /// Adds a new DTM of the data's device type with the data's parameter values; null when the
        /// data names no device type.
        /// </summary>
        public IDTMListItem ImportDTM(DTMImportExportData data)
        {
            if (data == null || data.DeviceTypeId == null)
            {
                return null;
            }
            DeviceTypeEntry entry = Project.Runtime.GetEntry(data.DeviceTypeId);
            List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>(entry.Parameters);
            foreach (KeyValuePair<string, string> value in data.Parameters)
            {
                int index = values.FindIndex(p => p.Key == value.Key);
                if (index >= 0)
                {
                    values[index] = value;
                }
                else
                {
                    values.Add(value);
                }
            }
            return Add(Guid.NewGuid().ToString(), entry, values);
        }

        /// <summary>
        /// Copies a DTM, with its DTM ID and parameters, from another project open in the same
        /// runtime.
        /// </summary>
        public IDTMListItem ImportDTMFromOtherDBProject(string dtmId)
        {
            if (Find(dtmId) != null)
            {
                throw new DTMException("The DTM " + dtmId + " is already in this project.");
            }
            foreach (FrameProject other in Project.Runtime.OpenProjects)
            {
                if (other == Project)
                {
                    continue;
                }
                DTMListItem source = other.DTMs.Find(dtmId);
                if (source != null)
                {
                    return Add(dtmId, source.Entry, source.CurrentParameters);
                }
            }
            throw new DTMException("No other open project holds the DTM " + dtmId + ".");
        }

        /// <summary>Releases every DTM instance, closing any window it has open.</summary>
        public void DisposeAllDTMs(bool force)
        {
            foreach (DTMListItem item in items)
            {
                item.Release();
            }
        }

        public IEnumerator<IDTMListItem> GetEnumerator()
        {
            foreach (DTMListItem item in items)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal DTMListItem Add(string dtmId, DeviceTypeEntry entry, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            DTMListItem item = new DTMListItem(this, dtmId, entry, parameters);
            items.Add(item);
            return item;
        }

        internal DTMListItem Find(string dtmId)
        {
            return items.Find(i => i.DTMID == dtmId);
        }
    }

    /// <summary>Events raised by the DTMs of one project.</summary>
    public class DTMListEvents
    {
        public event DTMErrorEventHandler DTMError;

        public event DTMEventHandler DTMChanged;

        public event DTMTransferFinishedEventHandler DTMDownloadFinished;

        public event DTMEventHandler DTMParameterChanged;

        public event DTMProgressEventHandler DTMProgress;

        public event DTMStateChangedEventHandler DTMStateChanged;

        public event DTMTransferFinishedEventHandler DTMUploadFinished;

        public event DTMPrintEventHandler DTMPrint;

        public event DTMEventHandler DTMNavigation;

        public event DTMFunctionFinishedEventHandler DTMFunctionFinished;

        public event DTMEventHandler DTMFunctionChanged;

        internal void RaiseError(string dtmId, string message)
        {
            DTMErrorEventHandler handler = DTMError;
            if (handler != null)
            {
                handler(this, dtmId, message);
            }
        }

        /// <summary>Raises DTMParameterChanged, then DTMChanged.</summary>
        internal void RaiseParameterChanged(string dtmId)
        {
            DTMEventHandler handler = DTMParameterChanged;
            if (handler != null)
            {
                handler(this, dtmId);
            }
            handler = DTMChanged;
            if (handler != null)
            {
                handler(this, dtmId);
            }
        }

        internal void RaiseStateChanged(string dtmId, DTMStateEnum state)
        {
            DTMStateChangedEventHandler handler = DTMStateChanged;
            if (handler != null)
            {
                handler(this, dtmId, state, CommunicationError.None);
            }
        }

        internal void RaiseFunctionFinished(string dtmId, string functionId, bool success)
        {
            DTMFunctionFinishedEventHandler handler = DTMFunctionFinished;
            if (handler != null)
            {
                handler(this, dtmId, functionId, success);
            }
        }
    }

    /// <summary>Events of one project.</summary>
    public class FrameProjectEvents
    {
        public event FrameProjectEventHandler Disposed;

        public event ProgressEventHandler Progress;

        public event FrameProjectEventHandler DataChanged;

        internal void RaiseDisposed(object sender)
        {
            FrameProjectEventHandler handler = Disposed;
            if (handler != null)
            {
                handler(sender);
            }
        }

        internal void RaiseProgress(object sender, int progress)
        {
            ProgressEventHandler handler = Progress;
            if (handler != null)
            {
                handler(sender, new ProgressEventArgs(progress));
            }
        }
    }
}
