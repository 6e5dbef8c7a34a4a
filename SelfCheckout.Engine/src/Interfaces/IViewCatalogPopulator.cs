/*
 * Collects assemblies as view sources; Populate then fills the view catalogue from them.
 */
using System.Reflection;

namespace SelfCheckout.Engine.Interfaces
{
    public interface IViewCatalogPopulator
    {
        void RegisterSource(Assembly assembly);

        void Populate();
    }
}
