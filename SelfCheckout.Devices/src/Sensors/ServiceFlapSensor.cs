using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Devices.Sensors
{
    /// <inheritdoc />
    public class ServiceFlapSensor : Sensor<ServiceFlapState>
    {
    }
}
