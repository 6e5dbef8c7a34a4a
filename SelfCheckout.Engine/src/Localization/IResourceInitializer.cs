/*
 * Given an IResManager to load localized strings into.
 */
namespace SelfCheckout.Engine.Localization
{
    public interface IResourceInitializer
    {
        void Initialize(IResManager resManager);
    }
}
