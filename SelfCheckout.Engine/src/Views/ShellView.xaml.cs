/*
 * Code-behind that only loads the shell view's XAML markup.
 */
using System.Windows.Controls;

namespace SelfCheckout.Engine.Views
{
    public partial class ShellView : UserControl
    {
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
