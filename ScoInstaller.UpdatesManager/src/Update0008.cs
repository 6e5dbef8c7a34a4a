/*
 * For the IsEvletro chain, renames every AuditoryInformation item of type FollowScreenCommands to
 * FollowPinPadCommands. Its path is changed to FollowPinPadCommands.wav in the same folder.
 */
using ScoInstaller.UpdatesManager.Entities;
using System;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(8)]
    public class Update0008 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if(context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXmlDocument();
                var auditoryInformationNode = doc["Root"]["AuditoryInformation"];

                foreach (XmlNode item in auditoryInformationNode.ChildNodes)
                {
                    // Every child must have an InformationType element. A child without one yields
                    // null here, and the next line throws.
                    var informationTypeNode = item["InformationType"];

                    if (informationTypeNode.InnerText == @"FollowScreenCommands")
                    {
                        informationTypeNode.InnerText = @"FollowPinPadCommands";

                        var pathNode = item["Path"];
                        var partsArray = pathNode.InnerText.Split('\\');
                        // Only the last backslash-separated part is replaced. For example,
                        // Assets\VoiceMessages\pl-PL\FollowScreenCommands.wav becomes
                        // Assets\VoiceMessages\pl-PL\FollowPinPadCommands.wav.
                        partsArray[partsArray.Length - 1] = @"FollowPinPadCommands.wav";
                        pathNode.InnerText = String.Join(@"\", partsArray);
                    }
                }

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
