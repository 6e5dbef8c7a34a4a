/*
 * For the Solvonor chain, turns on the Pager section's Enabled flag in the configuration and saves
 * it. It then makes sure the Devices document declares a ComAttendantNotifierDevice, inserting a
 * complete serial-port declaration from a literal XML template when none exists. The two documents
 * are saved separately, each through its own singleton.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Helpers;
	using Entities;

	[UpdateNumber(88)]
	public class Update0088 : IUpdate
	{
		/// <summary>
		/// Update Scenario: Modified Pager configuration for new pager.
		/// </summary>
		private const string PagerDeviceNode = @"
		    <Device classname=""SelfCheckout.Devices.Beams.ComAttendantNotifierDevice"" assembly=""SelfCheckout.Devices"">
		        <Port classname=""System.IO.Ports.SerialPort"" assembly=""System"">
		            <PortName>COM9</PortName>
		            <BaudRate>9600</BaudRate>
		            <DataBits>8</DataBits>
		            <Parity>0</Parity>
		            <StopBits>1</StopBits>
		            <RtsEnable>true</RtsEnable>
		        </Port>
				<IgnoreInitializationError>true</IgnoreInitializationError>
		    </Device>";
		public void Execute(UpdateContext context) 
		{
			if (!context.ChainNameHelper.IsSolvonor)
				return;

			var configurationXDoc = Singleton<Configuration>.Instance.GetXDocument();

			// If there is no Pager section, nothing is added, but the configuration is still
			// saved.
			var pagerNode = configurationXDoc.Root?.XPathSelectElement("//Pager");

			if(pagerNode != null)
			{
				var enabledNode = pagerNode.XPathSelectElement("Enabled");

				if(enabledNode != null)
				{
					enabledNode.SetValue("true");
				}
				else
				{
					pagerNode.Add(
						new XElement("Enabled", "true"));
				}
			}

			Singleton<Configuration>.Instance.Save(configurationXDoc);

			var devicesdoc = Singleton<Devices>.Instance.GetXDocument();

			var rootNode = devicesdoc.Root;

			if (rootNode != null)
			{
				var pagerDeviceNode =
					rootNode.XPathSelectElement("//Device[@classname='SelfCheckout.Devices.Beams.ComAttendantNotifierDevice'][1]");

				// An existing notifier device is left as it is, even if its port settings differ
				// from the template.
				if (pagerDeviceNode == null)
				{
					// Parse builds a new element tree from the template on each run: COM9 at 9600
					// baud, with RtsEnable and IgnoreInitializationError both true.
					pagerDeviceNode = XElement.Parse(PagerDeviceNode);
					rootNode.Add(pagerDeviceNode);
				}
				// Unlike the configuration save above, the Devices document is written only when
				// it has a root.
				Singleton<Devices>.Instance.Save(devicesdoc);
			}
			
		}
	}
}
