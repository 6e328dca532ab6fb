using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using PowerSuite.ApplicationBase.Module.DeviceManagement;

namespace PowerSuite.ApplicationBase.Module.Views
{
    /// <summary>
    /// Smart part that hosts the control of a DTM window. Its presenter is made for it when the
    /// view is built.
    /// </summary>
    public class DeviceView : UserControl, IDeviceView
    {
        private DeviceViewPresenter presenter;

        [CreateNew]
        public DeviceViewPresenter Presenter
        {
            get { return presenter; }
            set
            {
                presenter = value;
                presenter.View = this;
            }
        }

        /// <summary>
        /// True while a control is being added.
        /// </summary>
        public bool IsLoading { get; private set; }

        /// <summary>
        /// Docks the control so that it fills the view.
        /// </summary>
        public void AddControl(Object control)
        {
            IsLoading = true;
            Control hostedControl = (Control)control;
            hostedControl.Dock = DockStyle.Fill;
            Controls.Add(hostedControl);
            IsLoading = false;
        }

        /// <summary>
        /// Creates the control registered under the class id and adds it. Where the runtime cannot
        /// activate COM, as under Mono, the loaded .NET control type whose GuidAttribute is that
        /// class id is created instead.
        /// </summary>
        public Object AddActiveXControl(string GUID)
        {
            Guid classId = new Guid(GUID);
            bool canActivateCom = Type.GetType("Mono.Runtime") == null && Environment.OSVersion.Platform == PlatformID.Win32NT;
            Type controlType = canActivateCom ? Type.GetTypeFromCLSID(classId, true) : FindLoadedControlType(classId);
            object control = Activator.CreateInstance(controlType);
            AddControl(control);
            return control;
        }

        private static Type FindLoadedControlType(Guid classId)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type != null && typeof(Control).IsAssignableFrom(type)
                        && type.IsDefined(typeof(GuidAttribute), false) && type.GUID == classId)
                    {
                        return type;
                    }
                }
            }
            throw new ArgumentException("No control is registered under the class id " + classId, "GUID");
        }
    }
}
