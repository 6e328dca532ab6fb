/*
 * Groups the logical devices and connection points of one project. The IFrameProject constructor
 * sorts each DTM by its DTMType: dtmTypeDevice items become GenericLogicalDevice,
 * dtmTypeDeviceType items become GenericConnectionPoint, and other types are skipped. Devices and
 * ConnectionPoints return the live lists, so Project appends to them directly when items are added
 * later. Dispose only empties both lists and does not dispose the items.
 */
using System;
using System.Collections.Generic;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using OEMFDTContainer.Runtime;
using PowerSuite.ApplicationBase.Interface;

namespace PowerSuite.ApplicationBase.Module.ProjectManagement
{
    public class Machine : IMachine, IDisposable
    {
        #region fieldmember(s)
        private readonly List<ILogicalDevice> devices = new List<ILogicalDevice>();
        private readonly List<IConnectionPoint> connectionPoints = new List<IConnectionPoint>();
        private string id;
        private string name;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Generates a fresh id with the "M" prefix through Helper.GenerateUniqueId and hands it to
        /// the id constructor.
        /// </summary>
        public Machine()
            :this(Helper.GenerateUniqueId("M")) { }

        public Machine(string id)
        {
            this.id = id;
        }

        /// <summary>
        /// Requires a non-null frameProject whose DTMs all carry DTMDeviceTypeInfo, since both are
        /// dereferenced unchecked.
        /// </summary>
        public Machine(IFrameProject frameProject)
        {
            this.id = Helper.GenerateUniqueId("M");

            //1.Collect the Devices
            foreach (IDTMListItem item in frameProject.DTMs)
            {
                DTMType dtmType = item.DTMDeviceTypeInfo.DTMType;
                switch (dtmType)
                {
                    case DTMType.dtmTypeDevice:
                        ILogicalDevice device = new GenericLogicalDevice(item);
                        this.devices.Add(device);
                        break;
                    case DTMType.dtmTypeDeviceType:
                        IConnectionPoint connPoint = new GenericConnectionPoint(item);
                        this.connectionPoints.Add(connPoint);
                        break;
                    default:break;
                }
            }
        }
        #endregion

        #region Property(s)
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        /// <summary>
        /// Returns the internal list itself, not a copy, so changes made by callers show up in this
        /// machine.
        /// </summary>
        public List<ILogicalDevice> Devices
        {
            get { return this.devices; }
        }

        public List<IConnectionPoint> ConnectionPoints
        {
            get { return this.connectionPoints; }
        }
        #endregion

        #region IDisposable Implementors
        /// <summary>
        /// Clears both lists through Dispose(true). The items stay undisposed and remain usable by
        /// anyone still holding them.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose Method
        /// </summary>
        /// <param name="disposing">flag to indicate if disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // Called with false, nothing is done, because this class holds only managed lists.
            if (disposing)
            {
                if (this.devices != null)
                {
                    this.devices.Clear();
                }
                if (this.connectionPoints != null)
                {
                    this.connectionPoints.Clear();
                }
            }
        }
        #endregion
    }
}
