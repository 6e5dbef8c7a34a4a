/*
 * Code-behind that only loads the document PLU input view's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class DocumentPluInputView : UserControl
	{
		public DocumentPluInputView()
		{
			InitializeComponent();
		}
	}
}
