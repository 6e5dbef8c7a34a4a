/*
 * Gives KeyboardInputTarget keyboard focus once the control has loaded, so input lands there
 * without a tap.
 */
#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace SelfCheckout.Engine.Views {
    public partial class ManualCodeEntryView : UserControl {
        public ManualCodeEntryView() {
            InitializeComponent();
            Loaded += ManualCodeEntryView_Loaded;
        }

        private void ManualCodeEntryView_Loaded(object sender, RoutedEventArgs e) {
            KeyboardInputTarget.Focus();
        }
    }
}
