using System;
using System.Linq;
using System.Reflection;
using Nancy;
using Nancy.Bootstrapper;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("SelfCheckout.Plugins.Tests.Startup", "SelfCheckout.Plugins.Tests")]

namespace SelfCheckout.Plugins.Tests
{
    /// <summary>
    /// Before any test loads the engine, Nancy's type scanner is started on the assemblies already loaded and
    /// told to look only at assemblies whose types load here. Left alone, it loads every assembly of the test
    /// folder that references Nancy, the engine among them, whose WPF views Mono cannot load, and fails.
    /// No type of this assembly names an engine type in its declaration, so that the engine is not loaded before.
    /// (The scanner skips the folder when the domain names a private bin path probe; the loader itself has
    /// already read that setting, so only the scanner sees the change.)
    /// </summary>
    public class Startup : XunitTestFramework
    {
        public Startup(IMessageSink messageSink) : base(messageSink)
        {
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            var probe = setup.PrivateBinPathProbe;
            setup.PrivateBinPathProbe = "*";
            try
            {
                AppDomainAssemblyTypeScanner.AssembliesToScan = new Func<Assembly, bool>[]
                {
                    a => (a == typeof(NancyEngine).Assembly || a.GetReferencedAssemblies().Any(r => r.Name.StartsWith("Nancy"))) && TypesLoad(a)
                };
            }
            finally
            {
                setup.PrivateBinPathProbe = probe;
            }
        }

        private static bool TypesLoad(Assembly assembly)
        {
            try
            {
                assembly.GetExportedTypes();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
