/*
 * Code-behind that only loads the loyalty card input view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class LoyaltyCardInputView : UserControl
	{
		public LoyaltyCardInputView()
		{
			InitializeComponent();
		}
	}
}
