using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.FDT;
using PowerSuite.ApplicationBase.Module.Services;

namespace PowerSuite.ApplicationBase.Module
{
    /// <summary>
    /// Start of the module, called by the host when it loads the module. The host's services must
    /// be in the root WorkItem by then.
    /// </summary>
    public class ApplicationBaseModuleInit : ModuleInit
    {
        private readonly WorkItem rootWorkItem;

        [InjectionConstructor]
        public ApplicationBaseModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// Registers the module's services as their [Service] attributes name them, then makes the
        /// GUI callback, which hooks itself into the project environment.
        /// </summary>
        public override void Load()
        {
            rootWorkItem.Services.AddNew<ProjectService, IProjectService>();
            rootWorkItem.Services.AddNew<PropertyService, IPropertyService>();
            rootWorkItem.Services.AddNew<ViewProviderService, IViewProviderService>();
            rootWorkItem.Items.AddNew<EnvironmentGUICallBack>();
        }
    }
}
