using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using AxDRAWERLib;
using Stubs.Opos;
using Xunit;

namespace Devices.Tests
{
    public class OposTests
    {
        [Fact]
        public void DrawerOpensAndReportsStatusUntilClosed()
        {
            DRAWERLib.OPOS_Drawer drawer = new SimulatedDrawer("CashDrawer");
            var status = new List<int>();
            drawer.StatusUpdateEvent += data => status.Add(data);
            Assert.Equal(SimulatedDrawer.OPOS_E_CLOSED, drawer.ClaimDevice(1000));
            Assert.Equal(SimulatedDrawer.OPOS_E_NOEXIST, drawer.Open("Other"));
            Assert.Equal(0, drawer.Open("CashDrawer"));
            Assert.Equal(SimulatedDrawer.OPOS_E_NOTCLAIMED, drawer.OpenDrawer());
            Assert.Equal(0, drawer.ClaimDevice(1000));
            Assert.Equal(0, drawer.OpenDrawer());
            Assert.Equal(new[] { SimulatedDrawer.CASH_SUE_DRAWEROPEN }, status);
            var waiter = new Thread(() => drawer.WaitForDrawerClose(1000, 800, 200, 500));
            waiter.Start();
            Assert.False(waiter.Join(200));
            ((SimulatedDrawer)drawer).CloseDrawer();
            Assert.True(waiter.Join(2000));
            Assert.Equal(new[] { 1, 0 }, status);
        }

        [Fact]
        public void SwipeRaisesDataEventOnlyWhenClaimed()
        {
            var msr = new SimulatedMsr("Msr");
            var statuses = new List<int>();
            MSRLib._DOPOS_MSREvents_DataEventEventHandler handler = s => statuses.Add(s);
            ((MSRLib.OPOS_MSR)msr).DataEvent += handler;
            msr.Open("Msr");
            Assert.False(msr.Swipe("B4111111111111111^DOE/JOHN^2512", "4111111111111111=2512"));
            msr.ClaimDevice(1000);
            Assert.True(msr.Swipe("B4111111111111111^DOE/JOHN^2512", "4111111111111111=2512"));
            ((MSRLib.OPOS_MSR)msr).DataEvent -= handler;
            msr.Swipe("x", "y");
            Assert.Equal(new[] { 31 | 21 << 8 }, statuses);
        }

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
                drawer.SOStatusUpdate(1);
                Assert.Equal(2, seen.Count);
            }
        }
    }

    // WinForms under Mono needs an X display: start Xvfb once when none is set, ended when this process ends.
    static class XDisplay
    {
        private static Process xvfb;

        public static void Ensure()
        {
            lock (typeof(XDisplay))
            {
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
                xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp & while kill -0 $PPID; do sleep 1; done; kill $!\"") { UseShellExecute = false, RedirectStandardOutput = true });
                Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
            }
        }
    }
}
