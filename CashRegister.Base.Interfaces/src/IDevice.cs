using System;
using Core.Configuration;

namespace CashRegister.Base.Interfaces
{
    /// <summary>
    /// A device created from its configuration node (Devices.xml).
    /// </summary>
    public interface IDevice : IDisposable
    {
        void Init(Node node);
    }
}
