/*
 * Code-behind that only loads the product tree suggestions view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class ProductTreeSuggestionsView : UserControl
	{
		public ProductTreeSuggestionsView()
		{
			InitializeComponent();
		}
	}
}
