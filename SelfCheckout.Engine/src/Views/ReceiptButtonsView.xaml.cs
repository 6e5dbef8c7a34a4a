/*
 * Code-behind that only loads the receipt buttons view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class ReceiptButtonsView : UserControl
	{
		public ReceiptButtonsView()
		{
			InitializeComponent();
		}
	}
}
