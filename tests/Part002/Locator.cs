using System;
using System.Collections.Generic;

namespace Tests.Part002
{
    /// <summary>
    /// A service locator over a dictionary, for tests that hand the controllers their services.
    /// </summary>
    internal sealed class Locator : CommonServiceLocator.ServiceLocatorImplBase
    {
        private readonly Dictionary<Type, object> _services;

        public Locator(Dictionary<Type, object> services)
        {
            _services = services;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _services[serviceType];
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return new[] { _services[serviceType] };
        }
    }
}
