/*
 * Reads HidSignals from the config into HidSignal objects and passes them to a new
 * HidCameraListener. A missing HidSignals element still yields a listener, with no signals.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SelfCheckout.SecurityCamera.Configurations;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera
{
	internal class HidCameraListenerFactory : ICustomerDetectionServiceFactory
	{
		public string ServiceId => "HidCameraListener";

		public ICustomerDetectionService Create(XElement config)
		{
			var signals = new List<HidSignal>();
			var signalsRoot = config.Element("HidSignals");
			if (signalsRoot == null)
				return new HidCameraListener(signals);

			foreach (var signalRoot in signalsRoot.Elements())
			{
				var signal = new HidSignal
				{
					Name = signalRoot.Element("Name")?.Value
				};
				
				var sequenceRoot = signalRoot.Element("Sequence")?.Elements();

				// A signal without a Sequence element is dropped, while one with an empty Sequence
				// is kept with no keys.
				if (sequenceRoot == null)
					continue;

				foreach (var item in sequenceRoot)
				{
					signal.Sequence.Add(item.Value);
				}

				signals.Add(signal);
			}

			return new HidCameraListener(signals);
		}
	}
}
