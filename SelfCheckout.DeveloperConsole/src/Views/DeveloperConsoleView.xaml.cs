/*
 * Code-behind that only loads the view's XAML-defined content.
 */
namespace SelfCheckout.DeveloperConsole.Views
{
    public partial class DeveloperConsoleView
    {
        public DeveloperConsoleView()
        {
            InitializeComponent();
        }
    }
}
