using System;

namespace SelfCheckout.Devices.Interfaces
{
    /// <summary>
    /// A driver whose raw communication can be watched line by line.
    /// </summary>
    public interface IAllowMonitoring : IObservable<string>
    {
    }
}
