/*
 * Reports the entry assembly's version as a string, or null when there is no managed entry
 * assembly.
 */
using System.Reflection;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Bootstrapper
{
    public class ApplicationInfoProvider : IApplicationInfoProvider
    {
        public string GetApplicationVersion()
        {
            return Assembly.GetEntryAssembly()?.GetName().Version.ToString();
        }
    }
}
