/*
 * Supplies a culture identifier as a plain string.
 */
namespace SelfCheckout.Engine.Localization
{
    public interface ICultureProvider
    {
        string Get();
    }
}
