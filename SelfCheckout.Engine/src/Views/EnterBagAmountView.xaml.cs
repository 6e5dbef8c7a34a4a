/*
 * Code-behind that only loads the bag amount entry view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class EnterBagAmountView : UserControl
	{
		public EnterBagAmountView()
		{
			InitializeComponent();
		}
	}
}
