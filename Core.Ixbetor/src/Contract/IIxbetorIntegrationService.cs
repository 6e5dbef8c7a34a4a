/*
 * Service contracts for working with the site-management server. IIxbetorIntegrationService is the
 * side the application calls, ISiteManagementService holds the REST calls, and
 * IIxbetorManifestProcessor is the callback that checks and handles each manifest.
 */
using Core.Ixbetor.Entities;
using Core.Ixbetor.SiteManagement.MessageUtils;

namespace Core.Ixbetor.Contract
{
	public interface IIxbetorIntegrationService
	{
		SiteData GetIxbetorSiteData();

		string GetIxbetorDeviceId(string deviceType, string deviceParams);

		/// <summary>
		/// compressMessage is false when the caller leaves it out.
		/// </summary>
		void SendMessage(ReportMessageData reportMessageData, bool compressMessage = false);

		void ProcessIxbetorManifests(string ixbetorApplicationId, string ixbetorDeviceId, IIxbetorManifestProcessor ixbetorManifestProcessor);

		void ProcessIxbetorManifests(string ixbetorApplicationId, IIxbetorManifestProcessor ixbetorManifestProcessor);
	}

	public interface IIxbetorManifestProcessor
	{
		bool CanProcessManifest(IxbetorManifest manifest);

		void Process(IxbetorManifest manifest);
	}

	/// <summary>
	/// The REST contract of the site-management server. A method named GetX, PutX or PostX calls
	/// resource X with that HTTP verb.
	/// </summary>
	public interface ISiteManagementService
	{
		SiteData GetSiteId();

		ManifestList GetManifests(string applicationId, string deviceId);

		ManifestList GetManifestsForAllDevices(string applicationId);

		void PutInstallationStatusPost(InstallationStatus installationStatus);

		void PutMessage(byte[] message);

		/// <summary>
		/// ChunkOfGivenLengthIxbetorManifestFileContentProvider passes the number of bytes already
		/// read as offset and treats a reply shorter than length as the end of the file.
		/// </summary>
		byte[] GetFileChunk(string fileId, long offset, int length);
	}
}
