/*
 * Moves keyboard focus to the IntValue element once the control has loaded, so typing goes
 * straight into it.
 */
#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace SelfCheckout.Engine.Views {
    public partial class IntInputView : UserControl {
        public IntInputView() {
            InitializeComponent();
            Loaded += IntInputView_Loaded;
        }

        private void IntInputView_Loaded(object sender, RoutedEventArgs e) {
            IntValue.Focus();
        }
    }
}
