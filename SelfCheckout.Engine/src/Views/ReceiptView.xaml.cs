/*
 * Code-behind that only loads the receipt view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class ReceiptView : UserControl
	{
		public ReceiptView()
		{
			InitializeComponent();
		}
	}
}
