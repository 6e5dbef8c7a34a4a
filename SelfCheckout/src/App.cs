using System;
using System.Windows;

namespace SelfCheckout
{
    /// <summary>
    /// The self-checkout program: the WPF application, started by the kiosk bootstrapper, which
    /// shows the start-up window and then the main window.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            var app = new App();
            new KioskBootstrapper();
            app.Run();
        }
    }
}
