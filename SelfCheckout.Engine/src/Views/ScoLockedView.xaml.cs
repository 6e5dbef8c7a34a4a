/*
 * Code-behind that only loads the locked checkout view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class ScoLockedView : UserControl
	{
		public ScoLockedView()
		{
			InitializeComponent();
		}
	}
}
