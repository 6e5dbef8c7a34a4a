/*
 * For the IsEvletro chain, appends three PaymentRejected items to Root/AuditoryInformation, one
 * each for pl-PL, en-US and de-DE. Each item points at its wav file under
 * Assets\VoiceMessages\<language>. Items are added without checking for existing ones.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(7)]
    public class Update0007 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXmlDocument();
                var auditoryInformationNode = doc["Root"]["AuditoryInformation"];
                auditoryInformationNode.AppendChild(CreateAuditoryInformationNode(doc, "pl-PL", "PaymentRejected", @"Assets\VoiceMessages\pl-PL\PaymentRejected.wav"));
                auditoryInformationNode.AppendChild(CreateAuditoryInformationNode(doc, "en-US", "PaymentRejected", @"Assets\VoiceMessages\en-US\PaymentRejected.wav"));
                auditoryInformationNode.AppendChild(CreateAuditoryInformationNode(doc, "de-DE", "PaymentRejected", @"Assets\VoiceMessages\de-DE\PaymentRejected.wav"));
                Singleton<Configuration>.Instance.Save(doc);
            }
        }

        /// <summary>
        /// Builds an Item with Language, InformationType and Path children, in that order, inside
        /// the given document. For example, ("en-US", "PaymentRejected", p) gives
        /// &lt;Item&gt;&lt;Language&gt;en-US&lt;/Language&gt;&lt;InformationType&gt;PaymentRejected&lt;/InformationType&gt;&lt;Path&gt;p&lt;/Path&gt;&lt;/Item&gt;.
        /// </summary>
        private XmlElement CreateAuditoryInformationNode(XmlDocument document, string language, string informationType, string path)
        {
            var item = document.CreateElement("Item");

            var languageNode = document.CreateElement("Language");
            languageNode.InnerText = language;
            item.AppendChild(languageNode);

            var informationTypeNode = document.CreateElement("InformationType");
            informationTypeNode.InnerText = informationType;
            item.AppendChild(informationTypeNode);

            var pathNode = document.CreateElement("Path");
            pathNode.InnerText = path;
            item.AppendChild(pathNode);

            return item;
        }
    }
}
