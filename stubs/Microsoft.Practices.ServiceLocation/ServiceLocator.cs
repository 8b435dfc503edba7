// Stands in for Microsoft.Practices.ServiceLocation (Common Service Locator 1.x): a thin layer over the CommonServiceLocator 2.0.5 package.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator : CommonServiceLocator.IServiceLocator
    {
    }

    public delegate IServiceLocator ServiceLocatorProvider();

    public static class ServiceLocator
    {
        public static IServiceLocator Current
        {
            get
            {
                CommonServiceLocator.IServiceLocator current = CommonServiceLocator.ServiceLocator.Current;
                // Common Service Locator 1.x returns the provider's locator itself. Here, a
                // locator that does not implement this interface is wrapped in a new adapter on
                // every read, so two reads are not the same object.
                return current as IServiceLocator ?? new LocatorAdapter(current);
            }
        }

        public static bool IsLocationProviderSet
        {
            get { return CommonServiceLocator.ServiceLocator.IsLocationProviderSet; }
        }

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(newProvider == null ? null : new CommonServiceLocator.ServiceLocatorProvider(() => newProvider()));
        }

        public static void SetLocatorProvider(CommonServiceLocator.ServiceLocatorProvider newProvider)
        {
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(newProvider);
        }

        private sealed class LocatorAdapter : IServiceLocator
        {
            private readonly CommonServiceLocator.IServiceLocator _inner;

            public LocatorAdapter(CommonServiceLocator.IServiceLocator inner)
            {
                _inner = inner;
            }

            public object GetService(Type serviceType) => _inner.GetService(serviceType);

            public object GetInstance(Type serviceType) => _inner.GetInstance(serviceType);

            public object GetInstance(Type serviceType, string key) => _inner.GetInstance(serviceType, key);

            public IEnumerable<object> GetAllInstances(Type serviceType) => _inner.GetAllInstances(serviceType);

            public TService GetInstance<TService>() => _inner.GetInstance<TService>();

            public TService GetInstance<TService>(string key) => _inner.GetInstance<TService>(key);

            public IEnumerable<TService> GetAllInstances<TService>() => _inner.GetAllInstances<TService>();
        }
    }
}
