/*
 * Supplies a Caliburn.Micro Screen used as the payment view.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.Interfaces
{
	public interface IPaymentScreenProvider
	{
		Screen ProvideScreen();		
	}
}
