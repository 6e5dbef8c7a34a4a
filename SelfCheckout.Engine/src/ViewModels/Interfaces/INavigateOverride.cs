/*
 * Lets an implementer take over navigation to a named target.
 */
namespace SelfCheckout.Engine.ViewModels.Interfaces
{
	public interface INavigateOverride
	{
		void Navigate(string target);
	}
}
