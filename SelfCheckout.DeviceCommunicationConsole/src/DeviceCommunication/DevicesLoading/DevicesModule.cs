/*
 * An Autofac module that, when loaded, reads Devices.xml, applies any "*.ModifyDevice" files found
 * in the working directory, then passes the root to DeviceInstaller to register the devices. Any
 * exception is logged as an error and rethrown, so the container build fails.
 */
using System;
using System.IO;
using Autofac;
using Core.Configuration.Memory;
using Core.Plugins;
using DeviceCommunication.Helpers;

namespace DeviceCommunication.DevicesLoading
{
    public class DevicesModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            try
            {
                DeviceCommunicationLoggingHelper.GetLogger().Info("Inicjalizowanie urządzeń ...");
                var config = new XmlDocumentFileConfigSource("Devices.xml");
                // Modifications run before installation so the installer sees the modified
                // configuration.
                new Core.Configuration.ModifyConfig(config, "*.ModifyDevice", ".ModifyDevice.Bad").FindAndExecuteModifications(".", SearchOption.TopDirectoryOnly);
                var installer = new DeviceInstaller(builder);
                installer.InstallDevices(config.Root);
                DeviceCommunicationLoggingHelper.GetLogger().Info("Inicjalizowanie urządzeń pomyślne");
            }
            catch (Exception ex)
            {
                DeviceCommunicationLoggingHelper.GetLogger().Error("Wystąpił błąd podczas inicjalizowania urządzeń\n" + ex.Message, ex);
                throw;
            }
        }
    }
}
