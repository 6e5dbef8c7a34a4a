using System;
using System.Threading;
using System.Windows.Forms;
using AxDRAWERLib;
using Stubs.Opos;

namespace Examples
{
    // drawer <device name> <seconds until the cashier closes it>: puts the drawer control on a form (needs an
    // X display: xvfb-run), opens, claims and opens the simulated drawer, and prints its status events while
    // WaitForDrawerClose waits for the drawer to be pushed shut; the form stays painted meanwhile (the wait runs
    // off its UI thread) and closes when the drawer is released.
    static class OposDrawer
    {
        public static int Run(string[] args)
        {
            var drawer = new SimulatedDrawer("CashDrawer");
            using (var form = new Form { Text = "Cash drawer " + args[0] })
            using (var control = new AxOPOS_Drawer(drawer) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                control.StatusUpdateEvent += (sender, e) =>
                    Console.WriteLine("StatusUpdateEvent: " + (e.data == SimulatedDrawer.CASH_SUE_DRAWEROPEN ? "drawer open" : "drawer closed"));
                form.Shown += (sender, e) => new Thread(() =>
                {
                    Console.WriteLine("Open: " + control.Open(args[0]));
                    Console.WriteLine("ClaimDevice: " + control.ClaimDevice(1000));
                    Console.WriteLine("OpenDrawer: " + control.OpenDrawer());
                    new System.Threading.Timer(_ => drawer.CloseDrawer(), null, (int)(double.Parse(args[1]) * 1000), Timeout.Infinite);
                    Console.WriteLine("WaitForDrawerClose: " + control.WaitForDrawerClose(1000, 800, 200, 500));
                    Console.WriteLine("ReleaseDevice: " + control.ReleaseDevice());
                    Console.WriteLine("Close: " + control.Close());
                    form.BeginInvoke((Action)form.Close);
                }).Start();
                Application.Run(form);
            }
            return 0;
        }
    }
}
