using Autofac;

namespace DeviceCommunication
{
    /// <summary>
    /// The console's module that its plug-in registers; the devices are those the SCO's device loader installed.
    /// </summary>
    public class DeviceCommunicationModule : Module
    {
    }
}
