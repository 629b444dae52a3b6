// Stand-in for Unity 2 (Microsoft.Practices.Unity): the names the module uses, handing on to the Unity 5 package, which does the resolving.
using System;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : global::Unity.IUnityContainer
    {
    }

    public class UnityContainer : global::Unity.UnityContainer, IUnityContainer
    {
        public UnityContainer()
        {
            global::Unity.UnityContainerExtensions.RegisterInstance<IUnityContainer>(this, this);
        }
    }

    public class ContainerControlledLifetimeManager : global::Unity.Lifetime.ContainerControlledLifetimeManager
    {
    }

    public static class UnityContainerExtensions
    {
        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container) where TTo : TFrom
        {
            global::Unity.UnityContainerExtensions.RegisterType<TFrom, TTo>(container);
            return container;
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, ContainerControlledLifetimeManager lifetimeManager) where TTo : TFrom
        {
            global::Unity.UnityContainerExtensions.RegisterType<TFrom, TTo>(container, lifetimeManager);
            return container;
        }

        public static IUnityContainer RegisterInstance<TInterface>(this IUnityContainer container, TInterface instance)
        {
            global::Unity.UnityContainerExtensions.RegisterInstance(container, instance);
            return container;
        }

        public static T Resolve<T>(this IUnityContainer container)
        {
            return global::Unity.UnityContainerExtensions.Resolve<T>(container);
        }

        public static object Resolve(this IUnityContainer container, Type type)
        {
            return global::Unity.UnityContainerExtensions.Resolve(container, type);
        }
    }
}

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>Marks a method for the host's call-logging interception.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TagAttribute : Attribute
    {
        public TagAttribute(string tag)
        {
            this.Tag = tag;
        }

        public string Tag { get; private set; }
    }
}

namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator
    {
        TService GetInstance<TService>();
    }

    public static class ServiceLocator
    {
        public static IServiceLocator Current { get; private set; }

        /// <summary>
        /// This stub calls the provider once and keeps the locator it returns, where the library
        /// calls the provider again on every read of Current.
        /// </summary>
        public static void SetLocatorProvider(Func<IServiceLocator> provider)
        {
            Current = provider();
        }
    }
}
