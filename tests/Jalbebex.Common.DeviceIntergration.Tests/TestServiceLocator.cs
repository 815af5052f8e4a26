/*
 * Resolves services for CommonServiceLocator from a dictionary of factories keyed by service type
 * and name. Register fills the dictionary and returns the locator so calls can be chained. Each
 * resolution invokes the factory again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    /// <summary>
    /// The host's service locator in a few lines: named factories per service type.
    /// </summary>
    public class TestServiceLocator : ServiceLocatorImplBase
    {
        private readonly Dictionary<Tuple<Type, string>, Func<object>> _factories = new Dictionary<Tuple<Type, string>, Func<object>>();

        public TestServiceLocator Register<T>(string name, Func<T> factory) where T : class
        {
            // Registering the same type and name again replaces the earlier factory.
            _factories[Tuple.Create(typeof(T), name)] = factory;
            return this;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // An unregistered type and key pair throws KeyNotFoundException from the dictionary
            // indexer.
            return _factories[Tuple.Create(serviceType, key)]();
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Yields one instance for every name registered for the type; factories run only when
            // the result is enumerated.
            return _factories.Where(f => f.Key.Item1 == serviceType).Select(f => f.Value());
        }
    }
}
