/*
 * Code-behind that only loads the loyalty card prompt's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class AskForLoyaltyCardView : UserControl
	{
		public AskForLoyaltyCardView()
		{
			InitializeComponent();
		}
	}
}
