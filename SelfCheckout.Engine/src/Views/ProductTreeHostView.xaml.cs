/*
 * Code-behind that only loads the product tree host view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class ProductTreeHostView : UserControl
	{
		public ProductTreeHostView()
		{
			InitializeComponent();
		}
	}
}
