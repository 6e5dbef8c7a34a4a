/*
 * Code-behind for a user control whose button click opens a popup declared in its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views.Controls
{
    /// <summary>
    /// Logika interakcji dla klasy OptionsControl.xaml
    /// </summary>
    public partial class OptionsControl : UserControl
    {
        public OptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This handler only sets IsOpen to true; nothing in this class closes the popup.
        /// </summary>
        private void OptionsButton_OnClick(object sender, RoutedEventArgs e)
        {
            popup.IsOpen = true;
        }
    }
}
