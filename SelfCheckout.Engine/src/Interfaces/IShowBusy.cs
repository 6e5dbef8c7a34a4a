/*
 * Marks a screen that shows the busy indicator while its work runs.
 */
namespace SelfCheckout.Engine.Interfaces
{
    public interface IShowBusy
    {
    }
}
