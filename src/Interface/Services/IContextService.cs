using PowerSuite.ApplicationBase.Interface.PropertyManagement;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Holds the contexts by their id.
    /// </summary>
    public interface IContextService
    {
        IContext GetContext(string id);

        void RegisterContext(IContext context);
    }
}
