/*
 * Code-behind that only loads the commercial view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class CommercialView : UserControl
	{
		public CommercialView()
		{
			InitializeComponent();
		}
	}
}
