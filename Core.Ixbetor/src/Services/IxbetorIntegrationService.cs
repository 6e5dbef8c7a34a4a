/*
 * Links the Ixbetor agent to a site management service. Reports are built as strings, encoded as
 * UTF-8 and put as messages, optionally with GZip compression. Manifests are fetched either for
 * one device or for all devices, parsed as XML and handed to a processor that accepts them, and
 * the outcome is posted as an installation status. Site data is fetched and validated on first use
 * and cached in the instance. Failures while listing or parsing manifests are only logged at debug
 * level.
 */
using Core.Networking.Rest;
using Core.Ixbetor.Contract;
using Core.Ixbetor.Entities;
using Core.Ixbetor.Providers;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Tools;
using Core.Types;
using System;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace Core.Ixbetor.Services
{
	public class IxbetorIntegrationService : IIxbetorIntegrationService
	{
		private readonly ISiteManagementService siteManagementService;
		private readonly IIxbetorDeviceIdProvider ixbetorDeviceIdProvider;
		/// <summary>
		/// Null until AssureSiteDataIsSet accepts a response with both SiteId and InstallationGuid
		/// set.
		/// </summary>
		private SiteData ixbetorSiteData;

		public IxbetorIntegrationService(ISiteManagementService siteManagementService, IIxbetorDeviceIdProvider ixbetorDeviceIdProvider)
		{
			this.siteManagementService = siteManagementService;
			this.ixbetorDeviceIdProvider = ixbetorDeviceIdProvider;
		}

		public SiteData GetIxbetorSiteData()
		{
			AssureSiteDataIsSet();

			return ixbetorSiteData;
		}

		public string GetIxbetorDeviceId(string deviceType, string deviceParams)
		{
			return ixbetorDeviceIdProvider.GetId(deviceType, deviceParams);
		}

		public void SendMessage(ReportMessageData reportMessageData, bool compressMessage = false)
		{
			if ( compressMessage )
			{
				// Switches GZip compression on through the REST client's next-call context before
				// PutMessage below runs; without the flag no parameters are changed.
				RestServiceClientNextCallParamsContext.ChangeParametersForNextCall(
					(type, info, parameters) => parameters.Compression = CompressionAlgorithm.GZip
					);
			}
			var messageString = IxbetorMessageBuilder.Build(reportMessageData);
			siteManagementService.PutMessage(Encoding.UTF8.GetBytes(messageString));
		}

		/// <summary>
		/// Status posts in this overload use the caller's device id.
		/// </summary>
		public void ProcessIxbetorManifests(string ixbetorApplicationId, string ixbetorDeviceId, IIxbetorManifestProcessor ixbetorManifestProcessor)
		{
			try
			{
				// A rejected site-data response throws IxbetorConfigurationException, which the
				// catch below logs, so no manifest is processed.
				AssureSiteDataIsSet();

				foreach (string manifestXmlString in siteManagementService.GetManifests(ixbetorApplicationId, ixbetorDeviceId).Manifests)
				{
					IxbetorManifest manifest = CreateIxbetorManifest(manifestXmlString);

					if (ixbetorManifestProcessor.CanProcessManifest(manifest))
					{
						SafelyProcessManifest(ixbetorManifestProcessor, ixbetorDeviceId, manifest);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from the fetch, or from parsing one manifest, ends the loop, so
				// the remaining manifests are skipped until the next call.
				Log.Instance.LogDebug("Error processing Ixbetor manifests: reason - {0}", ex.Message);
			}
		}

		/// <summary>
		/// This overload covers manifests for all devices and posts their status under the site's
		/// InstallationGuid instead of a device id.
		/// </summary>
		public void ProcessIxbetorManifests(string ixbetorApplicationId, IIxbetorManifestProcessor ixbetorManifestProcessor)
		{
			try
			{
				AssureSiteDataIsSet();

				foreach (string manifestXmlString in siteManagementService.GetManifestsForAllDevices(ixbetorApplicationId).Manifests)
				{
					IxbetorManifest manifest = CreateIxbetorManifest(manifestXmlString);

					if ( ixbetorManifestProcessor.CanProcessManifest(manifest) )
					{
						SafelyProcessManifest(ixbetorManifestProcessor, ixbetorSiteData.InstallationGuid, manifest);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Instance.LogDebug("Error processing Ixbetor manifests: reason - {0}", ex.Message);
			}
		}

		private IxbetorManifest CreateIxbetorManifest(string manifestString)
		{
			// Each manifest gets its own file content provider backed by the same site management
			// service, built with a chunk length of 32000.
			return new IxbetorManifest(XDocument.Parse(manifestString), new ChunkOfGivenLengthIxbetorManifestFileContentProvider(siteManagementService, 32000));
		}

		/// <summary>
		/// RestServiceException, SocketException and WebException are only logged, so no status is
		/// posted for those. Any other exception posts "Failed" with the full exception text. That
		/// includes a non-network error thrown by the "Completed" post itself. If the "Failed" post
		/// throws, the exception reaches the caller's catch, which stops the loop.
		/// </summary>
		private void SafelyProcessManifest(IIxbetorManifestProcessor ixbetorManifestProcessor, string deviceId, IxbetorManifest manifest)
		{
			try
			{
				ixbetorManifestProcessor.Process(manifest);
				siteManagementService.PutInstallationStatusPost(CreateInstallationStatus(deviceId, manifest.Id, "Completed", "Installation completed successfully"));
			}
			catch (RestServiceException ex)
			{
				Log.Instance.LogDebug("Error processing Ixbetor manifest <{0}>: reason - {1}", manifest.Id, ex.Message);
			}
			catch (SocketException ex)
			{
				Log.Instance.LogDebug("Error processing Ixbetor manifest <{0}>: reason - {1}", manifest.Id, ex.Message);
			}
			catch (System.Net.WebException ex)
			{
				Log.Instance.LogDebug("Error processing Ixbetor manifest <{0}>: reason - {1}", manifest.Id, ex.Message);
			}
			catch (Exception ex)
			{
				Log.Instance.LogDebug("Error processing Ixbetor manifest <{0}>: reason - {1}", manifest.Id, ex.Message);
				siteManagementService.PutInstallationStatusPost(CreateInstallationStatus(deviceId, manifest.Id, "Failed", ex.ToString()));
			}
		}

		private void AssureSiteDataIsSet()
		{
			if (ixbetorSiteData != null)
			{
				return;
			}

			// Site data is cached after the first successful fetch. A response that fails
			// validation is not cached, so later calls fetch and check it again.
			var siteData = siteManagementService.GetSiteId();
			// Both values are required: InstallationGuid also serves as the device id for
			// all-device status posts.
			if (string.IsNullOrEmpty(siteData.SiteId))
			{
				throw new IxbetorConfigurationException("Improperly configured IxbetorAgent. Returned <SiteId> value is null or empty. That's ridiculous.");
			}

			if (string.IsNullOrEmpty(siteData.InstallationGuid))
			{
				throw new IxbetorConfigurationException("Improperly configured IxbetorAgent. Returned <InstallationGuid> value is null or empty. That's ridiculous.");
			}

			ixbetorSiteData = siteData;
		}

		/// <summary>
		/// Fills the status object through its lowercase members; status is the literal "Completed"
		/// or "Failed" passed by SafelyProcessManifest.
		/// </summary>
		private InstallationStatus CreateInstallationStatus(string deviceId, string manifestId, string status, string detailMessage)
		{
			return new InstallationStatus
			       	{
			       		deviceGuid = deviceId,
			       		manifestId = manifestId,
			       		status = status,
			       		detailMessage = detailMessage
			       	};
		}
	}
}
