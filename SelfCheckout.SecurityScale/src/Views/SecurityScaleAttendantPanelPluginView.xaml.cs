/*
 * WPF user control whose constructor does nothing but load its XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.SecurityScale.Views
{
	public partial class SecurityScaleAttendantPanelPluginView : UserControl
	{
		public SecurityScaleAttendantPanelPluginView()
		{
			InitializeComponent();
		}
	}
}
