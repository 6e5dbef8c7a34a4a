using System.Windows;
using System.Windows.Controls;

namespace SelfCheckout.SecurityScale.Views
{
    /// <summary>
    /// Interaction logic for the manual code entry view.
    /// </summary>
    public partial class WeightManagementManualCodeEntryView : UserControl
    {
        #region Constructor

        public WeightManagementManualCodeEntryView()
        {
            InitializeComponent();
            this.Loaded += ManualCodeEntryView_Loaded;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Manual code entry view loaded event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ManualCodeEntryView_Loaded(object sender, RoutedEventArgs e)
        {
            // Set keyboard focus to input
            KeyboardInputTarget.Focus();
        }

        #endregion
    }
}
