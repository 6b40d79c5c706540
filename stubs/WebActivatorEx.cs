// Stand-in for WebActivatorEx (served nowhere): its two assembly attributes, and what makes them act.
// ASP.NET runs Run before the application starts; it calls each PreApplicationStartMethod found in
// the site's assemblies, and each ApplicationShutdownMethod when the application's domain unloads.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        readonly MethodInfo method;
        public PreApplicationStartMethodAttribute(Type type, string name) { method = type.GetMethod(name); }
        internal void Invoke() { method.Invoke(null, null); }
    }

    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string name) : base(type, name) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var attributes = BuildManager.GetReferencedAssemblies().Cast<Assembly>()
                .SelectMany(a => a.GetCustomAttributes<PreApplicationStartMethodAttribute>()).ToList();
            foreach (var a in attributes.Where(a => !(a is ApplicationShutdownMethodAttribute))) a.Invoke();
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                foreach (var a in attributes.OfType<ApplicationShutdownMethodAttribute>()) a.Invoke();
            };
        }
    }
}
