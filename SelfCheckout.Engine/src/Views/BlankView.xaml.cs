/*
 * Code-behind that only loads the blank view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class BlankView : UserControl
	{
		public BlankView()
		{
			InitializeComponent();
		}
	}
}
