/*
 * WPF user control whose constructor just loads its XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.SecurityScale.Views
{
	public partial class CustomerOwnBagView : UserControl
	{
		public CustomerOwnBagView()
		{
			InitializeComponent();
		}
	}
}
