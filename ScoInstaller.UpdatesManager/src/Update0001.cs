/*
 * For the IsEvletro chain, appends one Mapping to Root/Lights/AppStateLightPatternMappings that
 * pairs the AssistMode app state with the PulseAlarm light pattern at priority 0. Other chains are
 * left unchanged, but the number is still recorded as executed.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(1)]
    public class Update0001 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXmlDocument();
                // The indexers return null for a missing element, so a Config.xml without this
                // path throws at AppendChild and fails the update run.
                var nodeToAdd = doc["Root"]["Lights"]["AppStateLightPatternMappings"];
                var mappingNode = doc.CreateElement("Mapping");

                var appStateNode = doc.CreateElement("AppState");
                appStateNode.InnerText = "AssistMode";
                mappingNode.AppendChild(appStateNode);

                var priorityNode = doc.CreateElement("Priority");
                priorityNode.InnerText = "0";
                mappingNode.AppendChild(priorityNode);

                var lightPatternNode = doc.CreateElement("LightPattern");
                lightPatternNode.InnerText = "PulseAlarm";
                mappingNode.AppendChild(lightPatternNode);

                nodeToAdd.AppendChild(mappingNode);

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
