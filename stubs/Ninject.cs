// Stand-in for Ninject and Ninject.Web.Common (served nowhere): only the members NinjectWebCommon uses.
// The kernel builds a bound type from its binding, and a concrete class through its constructor,
// each parameter resolved the same way; what it can't build is null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingTo<T> Bind<T>();
        object Get(Type type);
    }

    public class BindingTo<T>
    {
        readonly Dictionary<Type, Func<object>> bindings;
        readonly IKernel kernel;
        internal BindingTo(Dictionary<Type, Func<object>> bindings, IKernel kernel) { this.bindings = bindings; this.kernel = kernel; }
        public void To<U>() where U : T { bindings[typeof(T)] = () => kernel.Get(typeof(U)); }
        public void ToMethod(Func<IKernel, T> method) { bindings[typeof(T)] = () => method(kernel); }
    }

    public class StandardKernel : IKernel
    {
        readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public BindingTo<T> Bind<T>() { return new BindingTo<T>(bindings, this); }

        public object Get(Type type)
        {
            Func<object> binding;
            if (bindings.TryGetValue(type, out binding)) return binding();
            if (!type.IsClass || type.IsAbstract || type.ContainsGenericParameters) return null;
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var args = ctor.GetParameters().Select(p => Get(p.ParameterType)).ToArray();
                if (args.All(a => a != null)) return ctor.Invoke(args);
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

        public void ShutDown()
        {
            if (kernel != null) kernel.Dispose();
            kernel = null;
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }

    public class NinjectHttpModule : OnePerRequestHttpModule { }

    public class HttpApplicationInitializationHttpModule : OnePerRequestHttpModule { }
}
