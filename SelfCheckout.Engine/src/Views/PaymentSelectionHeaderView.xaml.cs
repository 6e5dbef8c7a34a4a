/*
 * Code-behind that only loads the payment selection header's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class PaymentSelectionHeaderView : UserControl
	{
		public PaymentSelectionHeaderView()
		{
			InitializeComponent();
		}
	}
}
