/*
 * Contract for a disposable device view that hosts ActiveX and other controls, reports its loading
 * state and links to its presenter.
 */
using System;
using PowerSuite.ApplicationBase.Module.DeviceManagement;

namespace PowerSuite.ApplicationBase.Module.Views
{
    public interface IDeviceView

        : IDisposable
    {
        Object AddActiveXControl(string GUID);
        DeviceViewPresenter Presenter { get; set; }
        String Text { get; set; }
        void AddControl(Object control);

        bool IsLoading { get; }
    }
}
