/*
 * Code-behind that only loads the product tree view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class ProductTreeView : UserControl
	{
		public ProductTreeView()
		{
			InitializeComponent();
		}
	}
}
