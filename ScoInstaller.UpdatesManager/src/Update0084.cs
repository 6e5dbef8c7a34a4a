/*
 * For the Ixlavan chain, adds a ServiceFlapSensor device declaration to the Devices document when
 * none exists. The declaration wraps an M4B flap-sensor driver on serial port COM1 with RTS
 * enabled and debug output off.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Helpers;
	using Entities;

	/// <summary>
	/// Update Scenario: Added default declaration in Devices.config for M4B Service Flap Sensor for Ixlavan
	/// </summary>
	[UpdateNumber(84)]
	public class Update0084 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsIxlavan)
				return;

			var devicesDoc = Singleton<Devices>.Instance.GetXDocument();

			var root = devicesDoc.Root;

			// Matching is by the Provides child text, so any existing device that provides
			// ServiceFlapSensor prevents the insert, whatever its class or driver.
			var serviceFlapSensorNode =
				root?.XPathSelectElement("//Device[Provides='ServiceFlapSensor'][1]");

			if (root != null && serviceFlapSensorNode == null)
			{
				root.Add(
					new XElement("Device",
						new XAttribute("classname", "SelfCheckout.Devices.Sensors.ServiceFlapSensor"),	
						new XAttribute("assembly", "SelfCheckout.Devices"),
						new XElement("Provides", "ServiceFlapSensor"),
						new XElement("Driver",
							new XAttribute("classname", "SelfCheckout.Drivers.Others.Sensors.M4BServiceFlapSensorDriver"),
							new XAttribute("assembly", "SelfCheckout.Drivers.Others"),
							new XElement("Port",
								new XAttribute("classname", "System.IO.Ports.SerialPort"),
								new XAttribute("assembly", "System"),
								new XElement("PortName", "COM1"),
								new XElement("RtsEnable", "true")
							),
							new XElement("EnableDebug", "false")
						)
					)
				);
			}

			// The Devices document is saved even when nothing was added.
			Singleton<Devices>.Instance.Save(devicesDoc);
		}
	}
}
