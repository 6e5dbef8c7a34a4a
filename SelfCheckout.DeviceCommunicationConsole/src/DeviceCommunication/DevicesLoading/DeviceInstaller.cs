/*
 * Reads device entries from a configuration node and, for each, creates the named driver class by
 * reflection. It registers the instance in the Autofac builder under every interface it
 * implements, initialises it with its own node and records it in the shared Devices registry.
 * InstallDevices walks the "Device" children and hands each to InstallDevice, catching failures so
 * one bad entry does not stop the rest. Registration into the builder happens before Init, so a
 * device whose Init throws stays registered in the container but never reaches the Devices
 * registry.
 */
using System;
using System.Windows;
using Autofac;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using DeviceCommunication.Helpers;
using CashRegister.Engine.Devices;

namespace DeviceCommunication.DevicesLoading
{
    public class DeviceInstaller
    {
        private readonly ContainerBuilder containerBuilder;

        public DeviceInstaller(ContainerBuilder containerBuilder)
        {
            this.containerBuilder = containerBuilder;
        }

        public void InstallDevices(Node devices)
        {
            // Any exception from one entry is logged here and the loop moves on to the next entry.
            foreach (Node dev in devices.Nodes("Device"))
            {
                try
                {
                    InstallDevice(dev);
                }
                catch (Exception ex)
                {
                    //It neccessary to find provides besause when the exception was thrown, device is null
                    var name = string.Empty;
                    // The first "Provides" value names the device in the log; with no "Provides"
                    // child the name stays empty.
                    foreach (ValueNode p in dev.Nodes("Provides"))
                    {
                        name = p.GetString();
                        break;
                    }
                    DeviceCommunicationLoggingHelper.GetLogger().ErrorFormat("DeviceInstaller: Exception while installing device {0}: {1}", name, ex.Message);
                }
            }
        }

        private void InstallDevice(Node dev)
        {
            string assemblyName = dev.Attribute("assembly").GetString();
            string driverClassName = dev.Attribute("classname").GetString();

            try
            {
                // Only an "enabled" attribute that reads as false skips the entry; a missing
                // attribute, or one whose GetBool throws (logged below), lets installation go
                // on.
                if (dev.HasAttribute("enabled") && !dev.Attribute("enabled").GetBool())
                {
                    DeviceCommunicationLoggingHelper.GetLogger().InfoFormat("Skipping '{0}' device. Disabled in config!", dev.Attribute("assembly").GetString());
                    return;
                }
            }
            catch (Exception ex)
            {
                DeviceCommunicationLoggingHelper.GetLogger().ErrorFormat("DeviceInstaller: Cannot read 'enabled' attribute of device {0} from assembly {1}: {2}", driverClassName, assemblyName, ex);
            }
            DeviceCommunicationLoggingHelper.GetLogger().InfoFormat("Installing device {0} from assembly {1}.", driverClassName, assemblyName);

            IDevice device;
            try
            {
                // If the assembly has no such class, GetType returns null and CreateInstance
                // throws; that is logged and rethrown so InstallDevices also logs the entry and
                // skips it.
                device = (IDevice)Activator.CreateInstance(AssemblyLoader.Load(assemblyName).GetType(driverClassName));
                // Singleton registration under all interfaces of the concrete type, so resolving
                // any of them yields this same instance.
                containerBuilder.RegisterInstance(device).SingleInstance().As(device.GetType().GetInterfaces());
            }
            catch (Exception ex)
            {
                DeviceCommunicationLoggingHelper.GetLogger().ErrorFormat("CannotCreateDevice {0} {1}", driverClassName, assemblyName);
                DeviceCommunicationLoggingHelper.GetLogger().Error(ex.Message);
                throw;
            }

            device.Init(dev);

            // Every "Provides" value becomes a key for the same device; with none, the full type
            // name is the key.
            foreach (ValueNode internalDev in dev.Nodes("Provides"))
                Devices.Instance[internalDev.GetString()] = device;
            if (dev.NodesCount("Provides") == 0)
                Devices.Instance[device.GetType().FullName] = device;
        }
    }
}
