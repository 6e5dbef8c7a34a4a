/*
 * Reports the running application's version as a string.
 */
namespace SelfCheckout.Base.Interfaces
{
    public interface IApplicationInfoProvider
    {
        string GetApplicationVersion();
    }
}
