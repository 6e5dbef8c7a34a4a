/*
 * Sends an application's configuration to Ixbetor. The provider's XML is normalized and its header
 * dropped, then wrapped with the application's identity into an "ApplicationConfiguration"
 * message. If the XML cannot be parsed, an "ApplicationError" message is sent instead, carrying
 * the parse error and the raw configuration. The constructor fields only fill message templates
 * and message headers.
 */
using Core.Ixbetor.SiteManagement.Integration.Providers;
using Core.Ixbetor.SiteManagement.Integration.Services;
using Core.Ixbetor.SiteManagement.MessageUtils;
using Core.Ixbetor.SiteManagement.MessageUtils.Helpers;
using Core.Types;
using System;
using System.Xml;

namespace Core.Ixbetor.SiteManagement.Integration
{
	public class ApplicationConfigurationSender
	{
		/// <summary>
		/// Read once on the normal path and a second time by ReportError when parsing fails.
		/// </summary>
		private readonly IApplicationConfigurationProvider applicationConfigurationProvider;
		
		private readonly IIxbetorService ixbetorService;
		
		private readonly Guid applicationGuid;
		
		private readonly string applicationName;
		
		/// <summary>
		/// Used only in the error report; the configuration template has no version element.
		/// </summary>
		private readonly string applicationVersion;
	
		private readonly string configType;
        
		private readonly string contentType;
        
		private readonly string messageTitle;

		/// <summary>Message content version</summary>
		private const string MessageContentVersion = "1.0.0";

		/// <summary>Message content template</summary>
		private const string MessageContentTemplate = @"	<ApplicationGuid>{0}</ApplicationGuid>
	<ApplicationName>{1}</ApplicationName>
	<ConfigType>{2}</ConfigType>
	<ConfigContent ContentType=""{3}"">
		{4}
	</ConfigContent>";

		/// <summary>
		/// Initializes new instance of type <see cref="ApplicationConfigurationSender">ApplicationConfigurationSender</see>
		/// </summary>
		/// <param name="applicationConfigurationProvider">Provider of application's configuration information</param>
		/// <param name="ixbetorService">Ixbetor service used to send configuration information using appropriate protocol</param>
		/// <param name="applicationGuid">Application GUID</param>
		/// <param name="applicationName">Application name</param>
		/// <param name="applicationVersion">Application version</param>
		/// <param name="configType">Message 'ConfigType'</param>
		/// <param name="contentType">Message 'ContentType'</param>
		/// <param name="messageTitle">Message title</param>
		public ApplicationConfigurationSender(
			[NotNull] IApplicationConfigurationProvider applicationConfigurationProvider, [NotNull] IIxbetorService ixbetorService, 
			[NotNull] Guid applicationGuid, [NotNull] string applicationName, [NotNull] string applicationVersion,
			[NotNull] string configType, [NotNull] string contentType, [NotNull] string messageTitle)
		{
			this.applicationConfigurationProvider = applicationConfigurationProvider;
			this.ixbetorService = ixbetorService;
			this.applicationGuid = applicationGuid;
			this.applicationName = applicationName;
			this.applicationVersion = applicationVersion;
			this.configType = configType;
			this.contentType = contentType;
			this.messageTitle = messageTitle;
		}
		
		/// <summary>
		/// Sends configuration information to Ixbetor
		/// </summary>
		public void SendConfigurationToIxbetor()
		{
			// Stays null when an XmlException is caught, and also when the helper itself returns
			// null; in both cases nothing more is sent. Other exception types are not caught and
			// propagate.
			string normalizedXml = null;

			try
			{
				normalizedXml = XmlHelper.NormalizeXmlAndOmitXmlHeader(applicationConfigurationProvider.GetConfiguration());
			}
			catch(XmlException ex)
			{
				ReportError(ex);
			}
			
			if (normalizedXml == null)
			{
				return;
			}

			SendCashRegisterServerConfigurationToIxbetor(normalizedXml);
		}

		private void SendCashRegisterServerConfigurationToIxbetor([CanBeNull] string xmlConfiguration)
		{
			// The template's placeholders are 0 guid, 1 name, 2 configType, 3 contentType and 4
			// the normalized XML, which goes in unescaped as child markup of ConfigContent.
			ixbetorService.SendMessage(new ReportMessageData
			                              {
			                              	MessageType = "ApplicationConfiguration",
											MessageTitle = messageTitle,
			                              	ReportContent = string.Format(MessageContentTemplate, applicationGuid, applicationName, configType, contentType, xmlConfiguration),
			                              	MessageContentVersion = MessageContentVersion,
			                              	DeviceName = Environment.MachineName,
			                              	MessageCreationTime = DateTime.Now
			                              });
		}

		/// <summary>
		/// Unlike the configuration message, this one sets no MessageTitle. The parse error text
		/// becomes the ErrorMessage and a fresh copy of the configuration becomes the ErrorDetails,
		/// both inside CDATA sections.
		/// </summary>
		private void ReportError(Exception ex)
		{
			ixbetorService.SendMessage(new ReportMessageData
											{
												MessageType = "ApplicationError",
												DeviceName = Environment.MachineName,
												MessageCreationTime = DateTime.Now,
												ReportContent = string.Format(MessageContentTemplates.ErrorMessageContentTemplate,
																			  applicationGuid, applicationName,
																			  applicationVersion,
																			  string.Format("Configuration file xml parse error: {0}", ex.Message),
																			  applicationConfigurationProvider.GetConfiguration()),
												MessageContentVersion = MessageContentVersion
											}
				);
		}
	}
}
