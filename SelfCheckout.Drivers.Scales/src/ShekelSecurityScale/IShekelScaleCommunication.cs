using SelfCheckout.Devices.Interfaces;

namespace SelfCheckout.Drivers.Scales.ShekelSecurityScale
{
    /// <summary>
    /// Diagnostic commands of the Shekel security scale; each result goes to the monitoring observers.
    /// </summary>
    public interface IShekelScaleCommunication : IAllowDirectCommunication, IAllowMonitoring
    {
        void GetWeight();

        void Tare();

        void Reboot();

        void GetVersion();

        void ReadAllData();
    }
}
