/*
 * Code-behind that only loads the payment status view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class PaymentStatusView : UserControl
	{
		public PaymentStatusView()
		{
			InitializeComponent();
		}
	}
}
