/*
 * For every chain, adds an AbandonedReceiptCancellation block to the root unless the root already
 * has one. Enabled is set from IsEvletro and SkipAttendantConfirmation is false.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Linq;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(10)]
    public class Update0010 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var doc = Singleton<Configuration>.Instance.GetXDocument();
            var rootNode = doc.Root;
            // Only direct children of the root are checked. When the block already exists, nothing
            // is saved.
            if(rootNode.Elements("AbandonedReceiptCancellation").FirstOrDefault() != null)
                return;

            rootNode.Add(
                new XElement("AbandonedReceiptCancellation",
                    new XElement("Enabled", context.ChainNameHelper.IsEvletro),
                    new XElement("SkipAttendantConfirmation", false)));

            Singleton<Configuration>.Instance.Save(doc);
        }
    }
}
