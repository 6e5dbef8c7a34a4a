/*
 * Code-behind that only loads the attendant view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class AttendantView : UserControl
	{
		public AttendantView()
		{
			InitializeComponent();
		}
	}
}
