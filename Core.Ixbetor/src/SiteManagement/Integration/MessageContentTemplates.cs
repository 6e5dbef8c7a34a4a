/*
 * Holds the error report template shared by senders; string.Format fills guid, name, version,
 * message and details, the last two wrapped in CDATA sections.
 */
namespace Core.Ixbetor.SiteManagement.Integration
{
	public class MessageContentTemplates
	{
		/// <summary>Error message content version</summary>
		public const string ErrorMessageContentVersion = "1.0.0";

		/// <summary>Error message content template</summary>
		public const string ErrorMessageContentTemplate = @"<ApplicationGuid>{0}</ApplicationGuid>
	<ApplicationName>{1}</ApplicationName>
	<ApplicationVersion>{2}</ApplicationVersion>
	<ErrorMessage><![CDATA[{3}]]></ErrorMessage>
	<ErrorDetails><![CDATA[{4}]]></ErrorDetails>";
	}
}
