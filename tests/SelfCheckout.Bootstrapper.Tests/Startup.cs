using System;
using System.Linq;
using System.Reflection;
using Nancy;
using Nancy.Bootstrapper;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>
    /// Shared with SelfCheckout.Plugins.Tests; each test assembly names it in its TestFramework attribute.
    /// Before any test loads the engine, Nancy's type scanner is started and told to look only at
    /// assemblies whose types load here: left alone, it scans every assembly of the folder that
    /// references Nancy, the engine among them, whose WPF views Mono cannot load. (It skips loading
    /// the folder while the domain names a private bin path probe; the loader has read that setting
    /// already.) No type of this assembly derives from an engine type, so none loads it before.
    /// </summary>
    public class Startup : XunitTestFramework
    {
        public Startup(IMessageSink messageSink) : base(messageSink)
        {
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            string probe = setup.PrivateBinPathProbe;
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
