/*
 * WPF user control; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace SelfCheckout.SecurityScale.Views
{
	public partial class CustomerInitialBasketView : UserControl
	{
		public CustomerInitialBasketView()
		{
			InitializeComponent();
		}
	}
}
