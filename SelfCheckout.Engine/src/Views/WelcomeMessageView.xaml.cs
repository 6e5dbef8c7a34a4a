/*
 * Code-behind that only loads the welcome message view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class WelcomeMessageView : UserControl
	{
		public WelcomeMessageView()
		{
			InitializeComponent();
		}
	}
}
