// Stand-in for the host application's module base (Ident.Infrastructure.BaseClasses): a Prism module that registers its
// classes in the container. The host wraps "loggable" classes in a call-logging interceptor; here they are registered
// plainly.
using Microsoft.Practices.Unity;

namespace Ident.Infrastructure.BaseClasses
{
    public abstract class ModuleBase
    {
        protected ModuleBase(IUnityContainer container)
        {
            this.Container = container;
        }

        protected IUnityContainer Container { get; private set; }

        /// <summary>Registers a class whose calls the host logs.</summary>
        protected void RegisterLoggableClass<TFrom, TTo>() where TTo : TFrom
        {
            this.Container.RegisterType<TFrom, TTo>();
        }

        /// <summary>Registers a class whose calls the host logs, with the given lifetime.</summary>
        protected void RegisterLoggableClass<TFrom, TTo>(ContainerControlledLifetimeManager lifetimeManager) where TTo : TFrom
        {
            this.Container.RegisterType<TFrom, TTo>(lifetimeManager);
        }
    }
}
