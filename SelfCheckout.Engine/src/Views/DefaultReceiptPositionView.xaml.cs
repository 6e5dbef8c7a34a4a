/*
 * Code-behind that only loads the default receipt position view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class DefaultReceiptPositionView : UserControl
	{
		public DefaultReceiptPositionView()
		{
			InitializeComponent();
		}
	}
}
