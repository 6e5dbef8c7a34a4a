/*
 * WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace SelfCheckout.SecurityScale.Views
{
	public partial class AttendantSecurityScaleEventView : UserControl
	{
		public AttendantSecurityScaleEventView()
		{
			InitializeComponent();
		}
	}
}
