/*
 * Code-behind that only loads the numeric input view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class NumericInputView : UserControl
	{
		public NumericInputView()
		{
			InitializeComponent();
		}
	}
}
