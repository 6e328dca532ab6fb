/*
 * Sends project and device notifications out through the work item's event broker by topic name.
 * Project events carry ProjectEventArgs, and device events carry DeviceEventArgs or a subtype of
 * it. Every Invoke method passes this object as sender, except the parameters-changed one.
 * Handlers run synchronously, so an exception thrown in one reaches the Invoke caller.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Publishes the project and device events of the project service. Each Invoke method fires
    /// the WorkItem's event topic named after its event, with the given event args.
    /// </summary>
    public class ProjectEvents
    {
        /// <summary>
        /// The builder fills this by property injection. A ServiceCollection registers its own
        /// WorkItem under the WorkItem type, so an instance built through a work item receives that
        /// work item. If set by hand, it must be non-null before any Invoke call, or Fire throws.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public void InvokeProjectCreated(ProjectEventArgs args) { Fire("ProjectCreated", this, args); }

        public void InvokeProjectOpen(ProjectEventArgs args) { Fire("ProjectOpen", this, args); }

        public void InvokeProjectSaved(ProjectEventArgs args) { Fire("ProjectSaved", this, args); }

        public void InvokeProjectClosing(ProjectEventArgs args) { Fire("ProjectClosing", this, args); }

        public void InvokeProjectClosed(ProjectEventArgs args) { Fire("ProjectClosed", this, args); }

        public void InvokeProjectDirty(ProjectEventArgs args) { Fire("ProjectDirty", this, args); }

        public void InvokeProjectClean(ProjectEventArgs args) { Fire("ProjectClean", this, args); }

        public void InvokeProjectProgress(ProjectEventArgs args) { Fire("ProjectProgress", this, args); }

        public void InvokeActiveDeviceChanged(DeviceEventArgs args) { Fire("ActiveDeviceChanged", this, args); }

        public void InvokeDeviceAdded(DeviceEventArgs args) { Fire("DeviceAdded", this, args); }

        public void InvokeDeviceRemoved(DeviceEventArgs args) { Fire("DeviceRemoved", this, args); }

        public void InvokeDeviceDataChanged(DeviceEventArgs args) { Fire("DeviceDataChanged", this, args); }

        /// <summary>
        /// Forwards the caller's sender, so subscribers see who changed the parameters rather than
        /// this publisher.
        /// </summary>
        public void InvokeDeviceParametersChanged(object sender, DeviceEventArgs args) { Fire("DeviceParametersChanged", sender, args); }

        public void InvokeDeviceStateChanged(DeviceEventArgs args) { Fire("DeviceStateChanged", this, args); }

        public void InvokeDeviceDownloadFinished(DeviceEventArgs args) { Fire("DeviceDownloadFinished", this, args); }

        public void InvokeDeviceUploadFinished(DeviceEventArgs args) { Fire("DeviceUploadFinished", this, args); }

        public void InvokeDevicePrintRequested(DeviceEventArgs args) { Fire("DevicePrintRequested", this, args); }

        public void InvokeDeviceFunctionChanged(DeviceEventArgs args) { Fire("DeviceFunctionChanged", this, args); }

        public void InvokeDeviceFunctionFinished(DeviceFunctionEventArgs args) { Fire("DeviceFunctionFinished", this, args); }

        public void InvokeDeviceProgress(DeviceProgressEventArgs args) { Fire("DeviceProgress", this, args); }

        /// <summary>
        /// Uses the same args type as DeviceProgress, with the error text in Message.
        /// </summary>
        public void InvokeDeviceError(DeviceProgressEventArgs args) { Fire("DeviceError", this, args); }

        private void Fire(string topic, object sender, EventArgs args)
        {
            // The topic collection creates a topic on its first lookup. A name that nobody has
            // subscribed to fires into an empty topic and raises no error.
            WorkItem.EventTopics[topic].Fire(sender, args, WorkItem, PublicationScope.Global);
        }
    }
}
