/*
 * Code-behind that only loads the farewell view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class FarewellView : UserControl
	{
		public FarewellView()
		{
			InitializeComponent();
		}
	}
}
