/*
 * For the Solvonor chain, adds IgnoreInitializationError set to true to the
 * ComAttendantNotifierDevice entry in the Devices document, leaving an existing value of that
 * element untouched.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Entities;
	using Helpers;

	[UpdateNumber(85)]
	public class Update0085 : IUpdate
	{
		/// <summary>
		/// Update Scenario: Added IgnoreInitializationError tag to ComAttendantNotifier Device
		/// </summary>
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsSolvonor)
				return;

			// Despite the variable name, this holds the Devices document, which is also the one
			// saved below.
			var configurationXDoc = Singleton<Devices>.Instance.GetXDocument();
			var pagerDeviceNode = configurationXDoc.Root?.XPathSelectElement("//Device[@classname='SelfCheckout.Devices.Beams.ComAttendantNotifierDevice'][1]");

			if (pagerDeviceNode != null 
				&& pagerDeviceNode.XPathSelectElement("IgnoreInitializationError") == null)
			{
				// LINQ to XML writes the bool content as the text "true".
				pagerDeviceNode.Add(new XElement("IgnoreInitializationError", true));
			}

			Singleton<Devices>.Instance.Save(configurationXDoc);
		}
	}
}
