/*
 * Code-behind that only loads the age verification view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class AgeVerificationView : UserControl
	{
		public AgeVerificationView()
		{
			InitializeComponent();
		}
	}
}
