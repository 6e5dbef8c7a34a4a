/*
 * Wraps one device and its driver for the diagnostics screen, picking the communication view model
 * from the interfaces the driver implements, and lets staff open this module's log file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Drivers.Scales.ShekelSecurityScale;
using SelfCheckout.Devices.Interfaces.Beams;

namespace DeviceCommunication.ViewModels
{
    internal class DeviceViewModel
    {
        public string Name { get; set; }
        public string DriverName { get; set; }

        public DeviceCommunicationViewModel CommunicationViewModel { get; set; }

        public DeviceViewModel(IDevice device, IDriver driver)
        {
            Name = device.ToString();
            // The driver may be null; DriverName is then null too.
            DriverName = driver?.ToString();

            // The checks run in order and the first match wins; any other driver, including a null
            // one, gets the generic DeviceCommunicationViewModel.
            if (driver is IShekelScaleCommunication)
            {
                CommunicationViewModel = new ShekelSecurityScaleCommunicationViewModel(device, driver);
            }
            else if (driver is ISecurityScaleDriver)
            {
                CommunicationViewModel = new ScaleS373CommunicationViewModel(device, driver);
            }
            else if (driver is IBeamDriver)
            {
                CommunicationViewModel = new BeamCommunicationViewModel(device, driver);
            }
            else
            {
                CommunicationViewModel = new DeviceCommunicationViewModel(device, driver);
            }
        }

        [UsedImplicitly]
        public void OpenLog()
        {
            var appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var path = string.Empty;
            try
            {
                // The path is built from the executing assembly's folder plus
                // "logs\DeviceCommunication.log".
                path = appPath + @"\logs\DeviceCommunication.log";
                // With UseShellExecute the file opens in whatever program the shell associates
                // with .log files.
                new Process
                {
                    StartInfo = new ProcessStartInfo(path)
                    {
                        UseShellExecute = true
                    }
                }.Start();
            }
            catch (Exception)
            {
                // If starting the log throws, for example because the file or an associated
                // program is missing, the application folder is opened instead.
                new Process { StartInfo = new ProcessStartInfo(appPath) { UseShellExecute = true } }.Start();
            }
        }
    }
}
