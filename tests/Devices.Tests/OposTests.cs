/*
 * Checks that the drawer control on a shown form turns the simulated drawer's status updates and
 * direct-IO requests into .NET events. XDisplay.Ensure runs before the Form is built. The handlers
 * are attached before Open, so both opening the drawer (status 1) and closing it (status 0) are
 * recorded, in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxDRAWERLib;
using Stubs.Opos;
using Xunit;

namespace Devices.Tests
{
    public class OposTests
    {
        [Fact]
        public void DrawerControlRaisesEventsOnForm()
        {
            XDisplay.Ensure();
            var drawer = new SimulatedDrawer("CashDrawer");
            using (var form = new Form())
            using (var control = new AxOPOS_Drawer(drawer))
            {
                form.Controls.Add(control);
                form.Show();
                var seen = new List<int>();
                control.StatusUpdateEvent += (sender, e) => { Assert.Same(control, sender); seen.Add(e.data); };
                // What this handler changes goes back through the ref arguments of SODirectIO, so
                // 21 comes back as 42.
                control.DirectIOEvent += (sender, e) => { e.pData = e.pData * 2; e.pString = "handled"; };
                control.Open("CashDrawer");
                control.ClaimDevice(1000);
                control.OpenDrawer();
                drawer.CloseDrawer();
                int data = 21; string text = "asked";
                drawer.SODirectIO(7, ref data, ref text);
                Assert.Equal(new[] { 1, 0 }, seen);
                Assert.Equal(42, data);
                Assert.Equal("handled", text);
                control.Dispose();
                // After Dispose, the drawer's update no longer reaches the handler, so the count
                // stays at 2.
                drawer.SOStatusUpdate(1);
                Assert.Equal(2, seen.Count);
            }
        }
    }
}
