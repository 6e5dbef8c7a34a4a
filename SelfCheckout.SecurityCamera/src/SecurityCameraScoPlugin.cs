/*
 * Plugin entry point that takes the camera feature through its lifecycle. OnCreate fills the
 * configuration singleton from the node, OnConfigure adds the Autofac modules, and OnStart builds
 * the camera services and hands them to the aggregator.
 */
using Autofac;
using Core.Configuration;
using Core.Plugins;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.SecurityCamera.Alerts;
using SelfCheckout.SecurityCamera.Configurations;
using SelfCheckout.SecurityCamera.Interfaces;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SelfCheckout.SecurityCamera
{
	public class SecurityCameraScoPlugin : IScoPlugin
	{
		public void OnCreate(Node config)
		{
			Autoconf.Assemble(SecurityCameraConfiguration.Instance, config);
		}

		public void OnConfigure(ContainerBuilder containerBuilder)
		{
			containerBuilder.RegisterModule<SecurityCameraModule>();
			containerBuilder.RegisterModule<SecurityCameraAlertModule>();
		}

		public void OnStart(IComponentContext componentContext)
		{
			var factories = componentContext.Resolve<IList<ICustomerDetectionServiceFactory>>();
			// Camera sources are read from Config.xml in the working directory, separately from
			// the node passed to OnCreate.
			var document = XDocument.Load("Config.xml");
			var installer = new SecurityCameraInstaller(factories);
			var cameras = installer.InstallSecurityCameras(document);
			var aggregator = componentContext.Resolve<ISecurityCameraServiceAggregator>();
			aggregator.RegisterSecurityCameras(cameras);
		}
	}
}
