/*
 * Builds a polling CustomerDetectionService from an XML config element and supplies the shared
 * register state provider.
 */
using System.Xml.Linq;
using SelfCheckout.CashRegister;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera
{
	internal class CustomerDetectionServiceFactory : ICustomerDetectionServiceFactory
	{
		private readonly LorleRelRegisterStateProvider cashRegisterStateProvider;

		public string ServiceId => "CustomerDetectionService";

		public CustomerDetectionServiceFactory(LorleRelRegisterStateProvider cashRegisterStateProvider)
		{
			this.cashRegisterStateProvider = cashRegisterStateProvider;
		}

		public ICustomerDetectionService Create(XElement config)
		{
			// A missing ServerUri becomes an empty string, which the REST service treats as having
			// no URL, so it answers with default responses.
			var serverUri = config.Element("ServerUri")?.Value ?? "";

			// The interval defaults to 1000 ms. A value that is present goes through int.Parse, so
			// text such as "1s" throws FormatException.
			var millisecondsBetweenRequests = 1000;
			if (config.Element("MillisecondsBetweenRequests")?.Value != null)
			{
				var actualTime = config.Element("MillisecondsBetweenRequests")?.Value;
				if (actualTime != null)
				{
					millisecondsBetweenRequests = int.Parse(actualTime);
				}
			}

			return new CustomerDetectionService(
				cashRegisterStateProvider,
				serverUri,				
				millisecondsBetweenRequests
			);
		}
	}
}
