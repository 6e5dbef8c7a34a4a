/*
 * Code-behind that only loads the selection view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class SelectionView : UserControl
	{
		public SelectionView()
		{
			InitializeComponent();
		}
	}
}
