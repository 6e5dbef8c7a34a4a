/*
 * An Autofac module that, when loaded, reads Devices.xml from the working directory, applies any
 * *.ModifyDevice files found there and hands the root to DeviceInstaller. Any exception is logged
 * with its message and rethrown, so loading the module fails.
 */
using System;
using System.IO;
using Autofac;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Multithreading;
using Core.Plugins;
using log4net;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Modul IoC odpowiedzialny za inicjalizację urządzeń klienckich
	/// </summary>
	public class DevicesModule : Module
	{
		private readonly ILog log = LogManager.GetLogger(typeof (DevicesModule));

		/// <summary>
		/// Inicjalizuje contener IoC (Autofac)  <see cref="IContainer"/>
		/// </summary>
		/// <param name="builder">składowa containera IoC.</param>
		protected override void Load(ContainerBuilder builder)
		{
			try
			{
                log.Info("Inicjalizowanie urządzeń ...");

                var source = new XmlDocumentFileConfigSource("Devices.xml");
                var modifyConfig = new ModifyConfig(source, "*.ModifyDevice", ".ModifyDevice.Bad");

                // Modifications are applied before installation so that devices are built from the
                // modified configuration.
                modifyConfig.FindAndExecuteModifications(".", SearchOption.TopDirectoryOnly);

				new DeviceInstaller(builder).InstallDevices(source.Root);

				log.Info("Inicjalizowanie urządzeń pomyślne");
			}
			catch (Exception ex)
			{
				log.Error("Wystąpił błąd podczas inicjalizowania urządzeń\n" + ex.Message, ex);
				throw;
			}

		}
	}
}
