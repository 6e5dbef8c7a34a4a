/*
 * Carries the header fields and body text of one report message. The message can round-trip
 * through XmlSerializer as Base64 text. Clone copies its listed fields into a new object, which
 * ReportMessageDataFactory uses as the starting point for each message.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils
{
  public class ReportMessageData
  {
    public string AgentName { get; set; }
    public string AgentVersionString { get; set; }
    public Guid DeviceGuid { get; set; }
    public string DeviceName { get; set; }
    public string DeviceIp { get; set; }
    public string MessageType { get; set; }
		public string MessageTypeVersion { get; set; }
    public string MessageTitle { get; set; }
    public string MessageContentVersion { get; set; }
    public DateTime MessageCreationTime { get; set; }
    public string ReportContent { get; set; }
    public string SiteId { get; set; }

    public string SerializeToBase64XmlString()
    {
      using (var writer = new StringWriter())
      {
        var serializer = new XmlSerializer(typeof(ReportMessageData));
        serializer.Serialize(writer, this);
        // The XML text becomes bytes in Encoding.Default and then Base64, so the decoder must use
        // the same default encoding for characters to survive.
        return Convert.ToBase64String(Encoding.Default.GetBytes(writer.GetStringBuilder().ToString()));
      }
    }

    public static ReportMessageData DeserializeFromBase64XmlString([NotNull]string base64XmlString)
    {
      // Reverses the steps of SerializeToBase64XmlString. Malformed Base64 throws FormatException,
      // and XML that is not this type makes Deserialize throw InvalidOperationException.
      using (TextReader reader = new StringReader(Encoding.Default.GetString(Convert.FromBase64String(base64XmlString))))
      {
        var serializer = new XmlSerializer(typeof(ReportMessageData));
       return (ReportMessageData) serializer.Deserialize(reader);
      }
    }

    public ReportMessageData Clone()
    {
      // Strings are shared between the copies, which is harmless because they are immutable;
      // DeviceGuid is copied by value.
      return new ReportMessageData()
               {
                 DeviceGuid = DeviceGuid,
                 DeviceName = DeviceName,
                 DeviceIp = DeviceIp,
                 MessageTitle = MessageTitle,
                 MessageType = MessageType,
                 ReportContent = ReportContent,
                 SiteId = SiteId,
								 MessageTypeVersion = MessageTypeVersion,
								 AgentName = AgentName,
								 AgentVersionString = AgentVersionString
               };
    }
  }
}
