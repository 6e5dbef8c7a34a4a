/*
 * Code-behind that only loads the weigh-article view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class WeightArticleView : UserControl
	{
		public WeightArticleView()
		{
			InitializeComponent();
		}
	}
}
