namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Collects the view providers of the application.
    /// </summary>
    public interface IViewProviderService
    {
        bool RegisterProvider(IViewProvider provider);
    }
}
