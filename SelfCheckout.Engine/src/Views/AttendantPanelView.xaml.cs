/*
 * Lets a second click on the already selected row of the Positions list clear the selection, by
 * comparing the index recorded before the click with the one after it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelfCheckout.Engine.Views
{
	/// <summary>
	/// Interaction logic for AttendantPanelView.xaml
	/// </summary>
	public partial class AttendantPanelView : UserControl
	{
        /// <summary>
        /// -1 means no selection; it holds the index captured by BeforeClick for AfterClick to
        /// compare.
        /// </summary>
        int current = -1;
		public AttendantPanelView()
		{
			InitializeComponent();
		}

        private void AfterClick(object sender, MouseButtonEventArgs e)
        {
            // An unchanged index means the click hit the row that was already selected, so the
            // selection is toggled off.
            if (current == Positions.SelectedIndex)
            {
                 Positions.SelectedIndex = current = -1;
                    Positions.SelectedItem = null;
            }
        }

        private void BeforeClick(object sender, MouseButtonEventArgs e)
        {
            current = Positions.SelectedIndex; 
        }
    }
}
