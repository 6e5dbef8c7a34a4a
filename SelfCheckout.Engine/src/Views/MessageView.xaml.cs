/*
 * Code-behind that only loads the message view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class MessageView : UserControl
	{
		public MessageView()
		{
			InitializeComponent();
		}
	}
}
