/*
 * Code-behind that only loads the idle view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class IdleView : UserControl
	{
		public IdleView()
		{
			InitializeComponent();
		}
	}
}
