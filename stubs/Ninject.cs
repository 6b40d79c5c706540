// Stand-in for Ninject and Ninject.Web.Common (served nowhere): the members NinjectWebCommon uses.
// The kernel builds a bound type from its binding and a class through its constructor, each parameter
// built the same way; what it can't build is null, so MVC keeps its defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        Binding<T> Bind<T>();
        object Get(Type type);
    }

    public class Binding<T>
    {
        internal Func<IKernel, object> Build;
        public void To<U>() where U : T { Build = k => k.Get(typeof(U)); }
        public void ToMethod(Func<IKernel, T> method) { Build = k => method(k); }
    }

    public class StandardKernel : IKernel
    {
        readonly Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public Binding<T> Bind<T>()
        {
            var binding = new Binding<T>();
            bindings[typeof(T)] = k => binding.Build(k);
            return binding;
        }

        /// <summary>
        /// Ninject throws an ActivationException for a type it cannot resolve, but this stub
        /// returns null instead.
        /// </summary>
        public object Get(Type type)
        {
            if (bindings.ContainsKey(type)) return bindings[type](this);
            if (!type.IsClass || type.IsAbstract || type.ContainsGenericParameters) return null;
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var args = ctor.GetParameters().Select(p => Get(p.ParameterType)).ToArray();
                if (!args.Contains(null)) return ctor.Invoke(args);
            }
            return null;
        }

        public void Dispose() { bindings.Clear(); }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        static IKernel kernel;
        public IKernel Kernel { get { return kernel; } }

        public void Initialize(Func<IKernel> createKernel)
        {
            kernel = createKernel();
            DependencyResolver.SetResolver(kernel.Get, t => new[] { kernel.Get(t) }.Where(o => o != null));
        }

        public void ShutDown() { kernel.Dispose(); }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        /// <summary>
        /// This does nothing here, whereas Ninject's module hooks request end so that objects
        /// scoped to each request are disposed.
        /// </summary>
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }

    public class NinjectHttpModule : OnePerRequestHttpModule { }

    public class HttpApplicationInitializationHttpModule : OnePerRequestHttpModule { }
}
