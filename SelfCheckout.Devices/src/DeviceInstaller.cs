/*
 * Builds the client devices named in the Devices configuration and registers each one in the
 * Autofac builder and in the shared Devices registry. InstallDevices installs every "Device"
 * entry, logging each failure and then turning fallback mode on. In safe mode it installs only the
 * entry that provides "Display0". InstallDevice creates the driver by reflection from its assembly
 * and class name, registers it as a singleton under all its interfaces, calls Init with the
 * entry's node and records it under each Provides name. Registration comes before Init, so a
 * device whose Init throws stays in the container but never reaches the registry.
 */
using System;
using Autofac;
using CashRegister.Base.Interfaces;
using CashRegister.Engine.Devices;
using Core.Configuration;
using Core.Plugins;
using log4net;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Klasa odpowiedzialna za zainicjalizowanie wszystkich urządzeń na podstawie podanego pliku konfigurującego, oraz zarejestrowanie ich w IoC
	/// </summary>
	public class DeviceInstaller
	{
		/// <summary>
		/// Utworzenie instancji klasy DeviceInstaller
		/// </summary>
		/// <param name="containerBuilder">Container builder used to register devices in IoC</param>
		public DeviceInstaller(ContainerBuilder containerBuilder)
		{
			this.containerBuilder = containerBuilder;
		}

		private ILog log = LogManager.GetLogger(typeof (DeviceInstaller));
		private readonly ContainerBuilder containerBuilder;

		/// <summary>
		/// Metoda dokonująca inicjalizację urządzeń
		/// </summary>
		/// <param name="devices"> Węzeł XML odwołujący się do pliku XML z konfiguracji Devices</param>
		public void InstallDevices(Node devices)
		{
			// In safe mode no other device is installed and fallback mode is never set.
			if (SafeModeHelper.Instance.SafeModeIsActive)
			{
                InstallDeviceInSafeMode(devices, "Display0");
                return;
			}

		    foreach (Node device in devices.Nodes("Device"))
		    {
		        try
		        {
		            InstallDevice(device);
		        }
		        catch (Exception ex)
		        {
		            var deviceName = string.Empty;

		            // The first Provides value names the failed entry in the log; without one the
		            // name stays empty.
		            foreach (Node provides in device.Nodes("Provides"))
		            {
		                deviceName = ((ValueNode)provides).GetString();
		                break;
		            }

		            log.ErrorFormat("DeviceInstaller: Exception while installing device {0}: {1}", deviceName, ex);
		            // One failed entry turns fallback mode on, but the loop still installs the
		            // remaining entries.
		            SafeModeHelper.Instance.IsFallbackModeActive = true;
		        }
		    }
		}

        /// <summary>
        /// Installs the first entry whose Provides list contains deviceName. If that entry throws,
        /// later entries with the same name are tried. When no entry provides the name, nothing is
        /// installed and nothing is logged.
        /// </summary>
        private void InstallDeviceInSafeMode(Node devices, string deviceName)
        {
            bool installed = false;

            foreach (Node device in devices.Nodes("Device"))
            {
                foreach (Node provides in device.Nodes("Provides"))
                {
                    if (((ValueNode)provides).GetString() == deviceName)
                    {
                        try
                        {
                            InstallDevice(device);
                            installed = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("DeviceInstaller: Exception while installing '{0}' in safe mode: {1}", deviceName, ex);
                        }
                    }
                }

                if (installed)
                {
                    break;
                }
            }
        }
        
        /// <summary>
		/// Metoda inicjalizująca pojedyncze urządzenie
		/// </summary>
		/// <param name="dev"> Węzeł XML świadczący o przynależności urządzenia do <code>containerBuilder</code></param>
		private void InstallDevice(Node dev)
		{
			String assemblyName = dev.Attribute("assembly").GetString();
			String className = dev.Attribute("classname").GetString();
		    try
		    {
		        // Only an enabled attribute that reads as false skips the device. An unreadable
		        // value is logged and installation goes on.
		        if (dev.HasAttribute("enabled"))
		        {
		            if (!dev.Attribute("enabled").GetBool())
		            {
		                log.InfoFormat("Skipping '{0}' device. Disabled in config!", dev.Attribute("assembly").GetString());
		                return;
		            }
		        }
		    }
		    catch (Exception ex)
		    {
		        log.ErrorFormat("DeviceInstaller: Cannot read 'enabled' attribute of device {0} from assembly {1}: {2}", className, assemblyName, ex);
		    }
            log.InfoFormat("Installing device {0} from assembly {1}.", className, assemblyName);

			IDevice device;
			try
			{
				// A class missing from the assembly makes GetType return null and CreateInstance
				// throw. That is logged and rethrown to InstallDevices.
				device = (IDevice) Activator.CreateInstance(AssemblyLoader.Load(assemblyName).GetType(className));
				containerBuilder.RegisterInstance(device).SingleInstance().As(device.GetType().GetInterfaces());
			}
			catch (Exception e)
			{
				log.ErrorFormat("CannotCreateDevice {0} {1}", className, assemblyName);
				log.Error(e.Message);
				throw;
			}
			device.Init(dev);
			// Every Provides value keys the same instance; with none, the type's full name becomes
			// the key.
			foreach (Node provides in dev.Nodes("Provides"))
			{
				global::CashRegister.Engine.Devices.Devices.Instance[((ValueNode)provides).GetString()] = device;
			}
			if (dev.NodesCount("Provides") == 0)
			{
				global::CashRegister.Engine.Devices.Devices.Instance[device.GetType().FullName] = device;
			}
		}
	}
}
