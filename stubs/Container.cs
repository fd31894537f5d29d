// Stand-in for the host's Prism container: an instance stands for each interface it implements.
using System;
using System.Collections.Generic;
using Prism.Ioc;

namespace Stubs
{
    public class Container : IContainerProvider, IContainerRegistry
    {
        private readonly Dictionary<Type, object> m_dictInstances = new Dictionary<Type, object>();

        public void RegisterInstance(object instance)
        {
            foreach (Type type in instance.GetType().GetInterfaces())
            {
                m_dictInstances[type] = instance;
            }
        }

        public T Resolve<T>() => (T)m_dictInstances[typeof(T)];
    }
}
