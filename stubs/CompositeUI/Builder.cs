// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Builds objects for a work item: picks the constructor, fills its parameters and then the
    /// marked properties from the work item's services.
    /// </summary>
    internal static class Builder
    {
        /// <summary>
        /// Builds <paramref name="type"/> through its [InjectionConstructor] constructor, else its
        /// public parameterless one, then injects [ServiceDependency] and [CreateNew] properties.
        /// </summary>
        public static object Build(WorkItem workItem, Type type)
        {
            try
            {
                ConstructorInfo constructor = type.GetConstructors()
                    .FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                    ?? type.GetConstructor(Type.EmptyTypes);
                if (constructor == null)
                {
                    throw new InvalidOperationException("Type " + type.FullName
                        + " has neither an [InjectionConstructor] nor a public parameterless constructor.");
                }

                // An unmarked parameter is looked up by its own type as an optional dependency.
                object[] arguments = constructor.GetParameters()
                    .Select(p => Resolve(workItem, p.ParameterType,
                        (ServiceDependencyAttribute)Attribute.GetCustomAttribute(p, typeof(ServiceDependencyAttribute))))
                    .ToArray();
                object built = constructor.Invoke(arguments);

                PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo property in properties)
                {
                    ServiceDependencyAttribute dependency = (ServiceDependencyAttribute)
                        Attribute.GetCustomAttribute(property, typeof(ServiceDependencyAttribute), true);
                    if (dependency != null)
                    {
                        property.SetValue(built, Resolve(workItem, property.PropertyType, dependency));
                    }
                }
                foreach (PropertyInfo property in properties)
                {
                    if (Attribute.IsDefined(property, typeof(CreateNewAttribute), true))
                    {
                        property.SetValue(built, workItem.Items.AddNew(property.PropertyType));
                    }
                }
                return built;
            }
            catch (TargetInvocationException e)
            {
                // Let an exception from a constructor or setter pass as itself, not wrapped.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Looks up the service of the attribute's Type, else <paramref name="declaredType"/>.
        /// A missing service is null unless the attribute says it is required.
        /// </summary>
        private static object Resolve(WorkItem workItem, Type declaredType, ServiceDependencyAttribute dependency)
        {
            Type serviceType = dependency?.Type ?? declaredType;
            object service = workItem.Services.Get(serviceType);
            if (service == null && dependency != null && dependency.Required)
            {
                throw new InvalidOperationException("Required service " + serviceType.FullName + " is not registered.");
            }
            return service;
        }
    }
}
