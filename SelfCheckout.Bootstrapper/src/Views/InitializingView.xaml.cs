/*
 * Code-behind for a WPF window whose constructor only loads the content defined in its XAML.
 */
using System.Windows;

namespace SelfCheckout.Bootstrapper.Views
{
    public partial class InitializingView : Window
    {
        public InitializingView()
        {
            InitializeComponent();
        }
    }
}
