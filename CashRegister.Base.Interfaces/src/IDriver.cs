using System;

namespace CashRegister.Base.Interfaces
{
    /// <summary>
    /// A driver of a device, configured as the device's Driver element.
    /// </summary>
    public interface IDriver : IDisposable
    {
    }
}
