// Stand-in for QFramework's IOC container (library not available here): one instance registered per type, resolved by type.
using System;
using System.Collections.Generic;

namespace QFramework
{
    public interface IQFrameworkContainer
    {
        void RegisterInstance<T>(T instance);
        T Resolve<T>() where T : class;
    }

    public class QFrameworkContainer : IQFrameworkContainer
    {
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public void RegisterInstance<T>(T instance) => instances[typeof(T)] = instance;

        public T Resolve<T>() where T : class => instances.TryGetValue(typeof(T), out var o) ? (T)o : null;
    }
}
