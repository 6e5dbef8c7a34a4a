/*
 * Builds the XML envelope text for one report: a Message root holding a Header with a fixed
 * version attribute and a Content element. The header gets a new random Id on each call, then the
 * type and title, the Agent and Sender blocks, and the creation time, in that order. All of these
 * come from ReportMessageData. The report body is parsed into Content as markup rather than
 * escaped as text.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using Core.Ixbetor.SiteManagement.MessageUtils;

namespace Core.Ixbetor
{
  public static class IxbetorMessageBuilder
  {
    public static string Build(ReportMessageData reportData)
    {
      var xmlDoc = new XmlDocument();
      var messageElement = xmlDoc.CreateElement("Message");
      xmlDoc.AppendChild(messageElement);

      var headerElement = xmlDoc.CreateElement("Header");
      var versionAttribute = xmlDoc.CreateAttribute("version");
      versionAttribute.Value = "1.0.0";
      headerElement.Attributes.Append(versionAttribute);
      messageElement.AppendChild(headerElement);

      AddNodeToXmlElement(headerElement, "Id", Guid.NewGuid().ToString());
      AddNodeToXmlElement(headerElement, "Type", reportData.MessageType);
      AddNodeToXmlElement(headerElement, "Title", reportData.MessageTitle);

      // Agent
      var agentElement = xmlDoc.CreateElement("Agent");
      AddNodeToXmlElement(agentElement, "Name", reportData.AgentName);
      AddNodeToXmlElement(agentElement, "Version", reportData.AgentVersionString);
      headerElement.AppendChild(agentElement);

      // nadawca
      var senderElement = xmlDoc.CreateElement("Sender");
      AddNodeToXmlElement(senderElement, "SiteId", reportData.SiteId);
      // The sender name is the site id behind a fixed prefix, formatted with the invariant
      // culture.
      AddNodeToXmlElement(senderElement, "Name", string.Format(CultureInfo.InvariantCulture, "Sklep {0}", reportData.SiteId));
      AddNodeToXmlElement(senderElement, "DeviceGuid", reportData.DeviceGuid.ToString());
      AddNodeToXmlElement(senderElement, "DeviceName", reportData.DeviceName);
      headerElement.AppendChild(senderElement);


      // The "s" pattern gives a sortable ISO 8601 time with no offset and no fraction digits.
      AddNodeToXmlElement(headerElement, "DateTime", reportData.MessageCreationTime.ToString("s"));

      var contentElement = xmlDoc.CreateElement("Content");
      var xmlContentVersionAttribute = xmlDoc.CreateAttribute("version");
      xmlContentVersionAttribute.Value = reportData.MessageContentVersion;
      contentElement.Attributes.Append(xmlContentVersionAttribute);

      // doklejamy element z raportem
      // usuwamy element naglowka
      contentElement.InnerXml = new Regex("<\\?.*\\?>").Replace(reportData.ReportContent, string.Empty);

      messageElement.AppendChild(contentElement);

      return xmlDoc.InnerXml;
    }

    private static void AddNodeToXmlElement(XmlElement xmlElement, string elementName, string elementContent)
    {
      var xmlDocument = xmlElement.OwnerDocument;

      Debug.Assert(xmlDocument != null, "IxbetorMessageBuilder - AddNodeToXmlElement - OwnerDocument is null!");

      var element = xmlDocument.CreateElement(elementName);
      // InnerText escapes characters such as < and &, so these values land as text, unlike the
      // report body.
      element.InnerText = elementContent;
      xmlElement.AppendChild(element);
    }
  }
}
