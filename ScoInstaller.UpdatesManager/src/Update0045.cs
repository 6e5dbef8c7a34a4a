/*
 * For IsSolvonor only, appends two Mapping entries to the first Pager/SignalEventMappings element
 * found anywhere: WeakSignal to ArticleForVisualVerification, and StrongSignal to
 * VisualVerificationRequired. Nothing is added when that element is absent, yet the document is
 * still saved.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(45)]
    public class Update0045 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsSolvonor) return;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configSignalEventMappingsNode = configDoc.Root?.XPathSelectElement("//Pager/SignalEventMappings");
			// Mappings are appended without checking for existing ones, so running this update
			// twice leaves two copies of each pair.
			if (configSignalEventMappingsNode != null)
			{
				var articleForVisualVerificationMapping = new XElement("Mapping");
				articleForVisualVerificationMapping.Add(new XElement("Signal", "WeakSignal"));
				articleForVisualVerificationMapping.Add(new XElement("Event", "ArticleForVisualVerification"));
				configSignalEventMappingsNode.Add(articleForVisualVerificationMapping);
				var visualVerificationMapping = new XElement("Mapping");
				visualVerificationMapping.Add(new XElement("Signal", "StrongSignal"));
				visualVerificationMapping.Add(new XElement("Event", "VisualVerificationRequired"));
				configSignalEventMappingsNode.Add(visualVerificationMapping);
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
