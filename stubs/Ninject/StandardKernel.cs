// Stand-in for Ninject's kernel (Ninject is not served by NuGet here): a plain type map with
// Bind<TService>().To<TImplementation>() and Get<TService>(), the members the project calls.
using System;
using System.Collections.Generic;

namespace Ninject
{
    public interface IKernel
    {
        BindingTo<TService> Bind<TService>();

        TService Get<TService>();
    }

    public sealed class BindingTo<TService>
    {
        private readonly Dictionary<Type, Type> map;

        internal BindingTo(Dictionary<Type, Type> map)
        {
            this.map = map;
        }

        public void To<TImplementation>() where TImplementation : TService
        {
            map[typeof(TService)] = typeof(TImplementation);
        }
    }

    public sealed class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Type> map = new Dictionary<Type, Type>();

        public BindingTo<TService> Bind<TService>() => new BindingTo<TService>(map);

        public TService Get<TService>()
        {
            return (TService)Activator.CreateInstance(map.TryGetValue(typeof(TService), out var type) ? type : typeof(TService));
        }
    }
}
