/*
 * WPF user control; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace SelfCheckout.SecurityScale.Views
{
	public partial class CustomerSecurityScalePanelView : UserControl
	{
		public CustomerSecurityScalePanelView()
		{
			InitializeComponent();
		}
	}
}
