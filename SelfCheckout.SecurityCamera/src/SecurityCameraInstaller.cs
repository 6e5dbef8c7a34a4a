/*
 * Builds the customer detection services from the XML configuration. It finds this plugin's
 * Sources element and walks its child elements. Each element's name attribute is matched to a
 * factory's ServiceId, and that factory creates the service from the element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera
{
	internal class SecurityCameraInstaller
	{
		private readonly IList<ICustomerDetectionServiceFactory> factories;
		private readonly ILog log = LogManager.GetLogger(typeof(SecurityCameraInstaller));

		public SecurityCameraInstaller(IList<ICustomerDetectionServiceFactory> factories)
		{
			this.factories = factories;
		}

		public IList<ICustomerDetectionService> InstallSecurityCameras(XDocument config)
		{
			// Only the first matching Plugin element is used. If it or its Sources child is
			// missing, the result is an empty list, not null.
			var sources = config.XPathSelectElement("//Plugin[@assembly=\"SelfCheckout.SecurityCamera\"]")?.Element("Sources");
			if (sources == null)
			{
				return new List<ICustomerDetectionService>();
			}

			var cameras = new List<ICustomerDetectionService>();
			foreach (var source in sources.Elements())
			{
				// Errors are caught per source, so a bad entry is logged and skipped while the
				// remaining sources still install.
				try
				{
					var camera = InstallSecurityCamera(source);
					if (camera != null)
					{
						cameras.Add(camera);
					}
				}
				catch (System.Exception ex)
				{
					log.Error($"Błąd w konfiguracji pluginu SecurityCamera: {source.Attribute("name")?.Value}", ex);
				}
			}

			return cameras;
		}

		private ICustomerDetectionService InstallSecurityCamera(XElement source)
		{
			var name = source.Attribute("name")?.Value;
			if (name == null)
			{
				return null;
			}

			log.Info($"Inicjacja {name}");
			// When several factories share a ServiceId, the first one in the list wins.
			var factory = factories.FirstOrDefault(f => f.ServiceId == name);
			if (factory == null)
			{
				log.Info($"Źródło {name} nie jest zaimplementowane");
				return null;
			}

			return factory.Create(source);
		}
	}
}
