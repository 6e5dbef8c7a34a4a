using Autofac;
using DeviceCommunication.ViewModels;

namespace DeviceCommunication
{
    /// <summary>
    /// The device diagnostics screen, over the devices the SCO's device loader installed.
    /// </summary>
    public class DeviceCommunicationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DeviceListViewModel>().AsSelf().SingleInstance();
        }
    }
}
