/*
 * Code-behind that only loads the customer scale monitor's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class CustomerScaleMonitorView : UserControl
	{
		public CustomerScaleMonitorView()
		{
			InitializeComponent();
		}
	}
}
