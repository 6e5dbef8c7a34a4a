/*
 * The diagnostics screen: every installed device with its driver, each with its communication view model.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using CashRegister.Base.Interfaces;

namespace DeviceCommunication.ViewModels
{
    internal class DeviceListViewModel : Screen
    {
        public IReadOnlyList<DeviceViewModel> Devices { get; }

        public DeviceListViewModel(IEnumerable<IDevice> devices)
        {
            Devices = devices.Select(d => new DeviceViewModel(d, d.GetType().GetProperty("Driver")?.GetValue(d) as IDriver)).ToList();
        }
    }
}
