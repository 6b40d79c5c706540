// Stand-in for WebActivatorEx (served nowhere): its two assembly attributes, and what makes them act.
// ASP.NET runs Run before the application starts; it calls each PreApplicationStartMethod of the
// assemblies in bin, and each ApplicationShutdownMethod when the application's domain unloads.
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
        public Type Type { get; private set; }
        public string Method { get; private set; }
        public PreApplicationStartMethodAttribute(Type type, string method) { Type = type; Method = method; }
        internal void Invoke() { Type.GetMethod(Method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null); }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string method) : base(type, method) { }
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
