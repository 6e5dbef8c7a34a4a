/*
 * A minimal device whose Init passes itself and its configuration node to Autoconf.Assemble; it
 * holds a Driver, and Dispose does nothing.
 */
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;

namespace DeviceCommunication.TestDevices
{
    public class TestDevice : IDevice
    {
        public IDriver Driver
        {
            get;
            set;
        }
        
        public void Dispose()
        {}

        public void Init(Node node)
        {
            Autoconf.Assemble(this, node);
        }
    }
}
