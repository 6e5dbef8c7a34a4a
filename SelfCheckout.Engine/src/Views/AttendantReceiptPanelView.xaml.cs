/*
 * Code-behind that only loads the attendant receipt panel's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class AttendantReceiptPanelView : UserControl
	{
		public AttendantReceiptPanelView()
		{
			InitializeComponent();
		}
	}
}
