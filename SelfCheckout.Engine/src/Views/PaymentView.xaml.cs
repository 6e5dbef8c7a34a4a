/*
 * Code-behind that only loads the payment view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class PaymentView : UserControl
	{
		public PaymentView()
		{
			InitializeComponent();
		}
	}
}
