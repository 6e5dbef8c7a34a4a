using Core.Ixbetor.SiteManagement.Integration.Services;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Ixbetor.SiteManagement.MessageUtils.Versions;
using Core.Types;
using System;

namespace Core.Ixbetor.SiteManagement.Integration
{
	/// <summary>
	/// Sends the application version through ApplicationVersionMessageUtil, which decides on each
	/// call whether a message is needed.
	/// </summary>
	public class ApplicationVersionSender
	{
		private readonly IIxbetorService ixbetorService;
		
		private readonly ApplicationVersionMessageUtil applicationVersionMessageUtil;

		/// <summary>
		/// Initializes new instance of type <see cref="ApplicationVersionSender">ApplicationVersionSender</see>
		/// </summary>
		/// <param name="ixbetorService">Ixbetor service used to send message to Ixbetor</param>
		/// <param name="applicationVersionFileListProvider">List of files names used to detect application's version</param>
		/// <param name="applicationGuid">ApplicationGuid</param>
		/// <param name="applicationName">ApplicationName</param>
		/// <param name="applicationVersion">ApplicationVersion</param>
		public ApplicationVersionSender([NotNull] IIxbetorService ixbetorService, [NotNull] IApplicationVersionFileListProvider applicationVersionFileListProvider,
			[NotNull] Guid applicationGuid, [NotNull] string applicationName, [NotNull] string applicationVersion
			)
		{
			this.ixbetorService = ixbetorService;
			// The factory is seeded with the machine name so every version message it builds
			// carries this device's name.
			ReportMessageDataFactory reportMessageDataFactory = new ReportMessageDataFactory(new ReportMessageData{DeviceName=Environment.MachineName});
			// The version is passed as a lambda returning the fixed constructor value, so the util
			// always sees the same version for this sender's lifetime.
			this.applicationVersionMessageUtil = new ApplicationVersionMessageUtil(applicationVersionFileListProvider, reportMessageDataFactory, applicationName, applicationGuid, () => applicationVersion);
		}
		
		/// <summary>
		/// Sends application version to Ixbetor
		/// </summary>
		public void SendVersionToIxbetor()
		{
			applicationVersionMessageUtil.SendMessageIfNecessary(reportMessageData => ixbetorService.SendMessage(reportMessageData));
		}
	}
}
