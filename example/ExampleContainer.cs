/*
 * Dependency container with one factory per type it can resolve; each call runs that factory
 * again, so every call gets a new instance.
 */
using System;
using System.Collections.Generic;
using Quatemex.DependencyInjection;

namespace Quatemex.Example
{
    /// <summary>
    /// The example's container: a factory per type.
    /// </summary>
    public class ExampleContainer : IDependencyInjectionContainer
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>
        {
            { typeof(ServedByHandler), () => new ServedByHandler() }
        };

        /// <summary>
        /// A type with no factory throws KeyNotFoundException from the dictionary lookup.
        /// </summary>
        public T Resolve<T>() => (T)_factories[typeof(T)]();
    }
}
