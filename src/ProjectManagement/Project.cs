/*
 * Wraps a container IFrameProject and builds a Machine from its DTMs at construction. The Add
 * methods either create a DTM in the container from a DeviceTypeInfo or accept an existing list
 * item, then wrap it and append it to the machine's lists; connection points are also entered in
 * the container's topology. Most metadata properties are plain fields, while Title, ID and Name
 * read from the container. CloseProject and Dispose both send DisposeRequest to the container.
 * After Dispose, projectInternal is null, and members that dereference it unchecked (ID, Name,
 * SaveProject, the item-based AddConnectionPoint) must not be called.
 */
using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime;
using PowerSuite.ApplicationBase.Interface;
using PowerSuite.ApplicationBase.Interface.Helpers;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.Properties;
using PowerSuite.ApplicationBase.Module.Services;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace PowerSuite.ApplicationBase.Module.ProjectManagement
{
    public class Project : IProject, IDisposable
    {
        #region fieldmember(s)
        /// <summary>
        /// The three timestamps start as local DateTime.Now at construction and change only through
        /// their setters.
        /// </summary>
        private DateTime accessedDate = DateTime.Now;
        private List<AttachmentInfo> attachments = new List<AttachmentInfo>();
        private string comments;
        private DateTime created = DateTime.Now;
        private string createdTool;
        private string creator;
        private bool isProtected;
        private bool isProjectLocked;
        private bool isProjectUnLocked;
        private string language;
        private string lastModifiedBy;
        private DateTime modifiedDate = DateTime.Now;
        private IMachine machine;
        private string revision;
        private string version;
        private string protectionHash;
        private ProtectionType protectionType;
        private IFrameProject projectInternal;
        #endregion //fieldmember(s)
        #region Constructor(s)

        public Project(IFrameProject projectInternal)
        {
            this.projectInternal = projectInternal;
            // The Machine constructor walks projectInternal.DTMs, so a null container project
            // fails here even though later members check for null.
            this.machine = new Machine(this.projectInternal);
        }
  
        #endregion

        #region Property(s)

        public IFrameProject ProjectInternal
        {
            get { return projectInternal; }
        }
 
        /// <summary>
        /// Accepts only dtmTypeDevice and throws otherwise. Returns null when there is no container
        /// or AddDTM returns null. Unlike connection points, the device is not placed in the
        /// topology.
        /// </summary>
        public ILogicalDevice AddLogicalDevice(DeviceTypeInfo deviceTypeInfo)
        {
            ILogicalDevice device = null;
           
            if (deviceTypeInfo.DTMType != DTMType.dtmTypeDevice)
            {
                throw new Exception(Resources.DT_Exception_NotLogicalDeviceType);
            }

            if (projectInternal != null)
            {
                DTMDeviceTypeInfo dtmDeviceTypeInfo = new DTMDeviceTypeInfo(deviceTypeInfo);               
                IDTMListItem dtmListItem = projectInternal.DTMs.AddDTM(dtmDeviceTypeInfo);

                if (dtmListItem != null)
                {
                    device = new GenericLogicalDevice(dtmListItem);
                    this.machine.Devices.Add(device);
                }
            }

            return device;
        }
        /// <summary>
        /// Wraps an item that is already in the container: nothing is added to
        /// projectInternal.DTMs. A null item gives null and leaves the machine unchanged.
        /// </summary>
        public ILogicalDevice AddLogicalDevice(IDTMListItem dtmListItem)
        {
            ILogicalDevice device = null;

            if (dtmListItem != null)
            {
                device = new GenericLogicalDevice(dtmListItem);
                this.machine.Devices.Add(device);
            }

            return device;
        }

        /// <summary>
        /// Only dtmTypeDeviceType is accepted. Besides being added to the container, the new item
        /// is also placed in the topology. Returns null when there is no container project or
        /// AddDTM returns null.
        /// </summary>
        public IConnectionPoint AddConnectionPoint(DeviceTypeInfo deviceTypeInfo)
        {
            IConnectionPoint connectionPoint = null;

            if (deviceTypeInfo.DTMType != DTMType.dtmTypeDeviceType)
            {
                throw new Exception(Resources.DT_Exception_NotConnectionPoint);
            }

            if (projectInternal != null)
            {
                DTMDeviceTypeInfo dtmDeviceTypeInfo = new DTMDeviceTypeInfo(deviceTypeInfo);              
                IDTMListItem dtmListItem = projectInternal.DTMs.AddDTM(dtmDeviceTypeInfo);                

                if (dtmListItem != null)
                {
                    // The topology entry is keyed by the new item's DTMID and is added before the
                    // wrapper is created and listed.
                    projectInternal.Topology.AddDTM(dtmListItem.DTMID, null, null, true);                
                    connectionPoint = new GenericConnectionPoint(dtmListItem);
                    this.machine.ConnectionPoints.Add(connectionPoint);
                }
            }

            return connectionPoint;
        }
        /// <summary>
        /// Unlike the DeviceTypeInfo overload, this does not check projectInternal and does not add
        /// the item to the container's DTM list, only to the topology and the machine.
        /// </summary>
        public IConnectionPoint AddConnectionPoint(IDTMListItem dtmListItem)
        {
            IConnectionPoint connectionPoint = null;

            if (dtmListItem!=null)
            {
                connectionPoint = new GenericConnectionPoint(dtmListItem);
                projectInternal.Topology.AddDTM(dtmListItem.DTMID, null, null, true);
                this.machine.ConnectionPoints.Add(connectionPoint);
            }

            return connectionPoint;
        }

        /// <summary>
        /// Imports the DTM into the container by its DTMID and returns the same object. Neither the
        /// topology nor the machine's ConnectionPoints list is updated.
        /// </summary>
        public IConnectionPoint AddConnectionPoint(IConnectionPoint connectionPoint)
        {
            projectInternal.DTMs.ImportDTMFromOtherDBProject(connectionPoint.DTMListItem.DTMID);
            return connectionPoint;
        }

        /// <summary>
        /// Linear search with case-sensitive string equality. Returns the first device whose Id
        /// matches, or null when none does.
        /// </summary>
        public ILogicalDevice GetLogicalDevice(string id)
        {
             ILogicalDevice device = null;

             foreach (ILogicalDevice item in this.machine.Devices)
             {
                 if (item.Id == id)
                 {
                     device = item;
                     break;
                 }
             }
             return device;
        }

        public bool RemoveDevice(ILogicalDevice logicalDevice)
        {
            throw new NotImplementedException();
        }

        public bool RemoveConnectionPoint(IConnectionPoint connectionPoint)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Disposes all DTMs first and then the project itself, both with the same force flag.
        /// projectInternal is kept, so a later Dispose sends DisposeRequest(true) a second time.
        /// </summary>
        public void CloseProject(bool force)
         {
             if (projectInternal != null)
             {
                 projectInternal.DTMs.DisposeAllDTMs(force);
                 projectInternal.DisposeRequest(force);
             }           
         }

        public void SaveProject(bool saveAll)
        {
            projectInternal.SaveProject(saveAll);
        }
        #endregion

        #region IProject Members

        /// <summary>
        /// Replacing the machine also changes what Devices and ConnectionPoints return and where
        /// the Add methods append.
        /// </summary>
        public IMachine Machine
        {
            get { return this.machine; }
            set { this.machine = value; }
        }

        public DateTime Created
        {
            get { return this.created; }
            set { this.created = value; }
        }

        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        public string Creator
        {
            get { return this.creator; }
            set { this.creator = value; }
        }

        public string CreatedTool
        {
            get { return this.createdTool; }
            set { this.createdTool = value; }
        }

        public string Comments
        {
            get { return this.comments; }
            set { this.comments = value; }
        }

        public DateTime ModifiedDate
        {
            get { return this.modifiedDate; }
            set { this.modifiedDate = value; }
        }

        public DateTime AccessedDate
        {
            get { return this.accessedDate; }
            set { this.accessedDate = value; }
        }
        
        public string Revision
        {
            get { return this.revision; }
            set { this.revision = value; }
        }

        /// <summary>
        /// Falls back to string.Empty without a container, whereas ID and Name dereference
        /// projectInternal unchecked.
        /// </summary>
        public string Title
        {
            get
            {
                if (projectInternal != null)
                {
                    return projectInternal.ProjectName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public bool IsProtected
        {
            get { return this.isProtected; }
            set { this.isProtected = value; }
        }
        public bool IsProjectLocked
        {
            get { return this.isProjectLocked; }
            set { this.isProjectLocked = value; }
        }
        public bool IsProjectUnLocked
        {
            get { return this.isProjectUnLocked; }
            set { this.isProjectUnLocked = value; }
        }
        public ProtectionType ProtectionType
        {
            get { return this.protectionType; }
            set { this.protectionType = value; }
        }

        public string ProtectionHash
        {
            get { return this.protectionHash; }
            set { this.protectionHash = value; }
        }

        public string LastModifiedBy
        {
            get { return this.lastModifiedBy; }
            set { this.lastModifiedBy = value; }
        }

        #endregion

        #region IDeviceBase Members

        public string ID
        {
            get { return this.projectInternal.ProjectID; }
        }

        public string Name
        {
            get { return this.projectInternal.ProjectName; }
        }

        #endregion

        #region IDeviceBase Members

        public List<AttachmentInfo> Attachments
        {
            get { return this.attachments; }
            set { this.attachments = value; }
        }

        #endregion

        #region IMachine Members

        /// <summary>
        /// Both lists come live from the current machine, so items added through the Add methods
        /// appear here at once.
        /// </summary>
        public List<IConnectionPoint> ConnectionPoints
        {
            get { return this.machine.ConnectionPoints; }
        }

        public List<ILogicalDevice> Devices
        {
            get { return this.machine.Devices; }
        }
        #endregion

        #region IDisposable Implementors
        /// <summary>
        /// ProjectTempPath and DeviceTopology are plain auto-properties that this class never
        /// reads.
        /// </summary>
        public string ProjectTempPath { get; set; }

        public string DeviceTopology { get; set; }

        // Implement IDisposable.
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose (bool disposing) executes in two distinct scenarios.
        // If disposing equals true,  the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed.
        // If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference  other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Nulling projectInternal after DisposeRequest means a second Dispose call sends
            // nothing. The machine and its lists are left as they are.
            if (disposing)
            {
                if (projectInternal != null)
                {
                    projectInternal.DisposeRequest(true);
                }
                this.projectInternal = null;
            }
        }
        #endregion
    }
}
