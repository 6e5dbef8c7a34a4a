/*
 * Code-behind that only loads the alphanumeric input view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class AlphaNumericInputView : UserControl
	{
		public AlphaNumericInputView()
		{
			InitializeComponent();
		}
	}
}
