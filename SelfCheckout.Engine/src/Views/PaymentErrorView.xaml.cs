/*
 * Code-behind that only loads the payment error view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class PaymentErrorView : UserControl
	{
		public PaymentErrorView()
		{
			InitializeComponent();
		}
	}
}
