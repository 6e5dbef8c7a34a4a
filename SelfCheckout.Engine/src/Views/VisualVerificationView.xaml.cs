/*
 * Code-behind that only loads the visual verification view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class VisualVerificationView : UserControl
	{
		public VisualVerificationView()
		{
			InitializeComponent();
		}
	}
}
