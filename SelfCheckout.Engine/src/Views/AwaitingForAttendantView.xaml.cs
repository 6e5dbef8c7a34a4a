/*
 * Code-behind that only loads the awaiting-attendant view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class AwaitingForAttendantView : UserControl
	{
		public AwaitingForAttendantView()
		{
			InitializeComponent();
		}
	}
}
