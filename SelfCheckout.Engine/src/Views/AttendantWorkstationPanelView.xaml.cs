/*
 * Code-behind that only loads the attendant workstation panel's XAML.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
	public partial class AttendantWorkstationPanelView : UserControl
	{
		public AttendantWorkstationPanelView()
		{
			InitializeComponent();
		}
	}
}
