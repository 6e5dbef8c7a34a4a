/*
 * For the IsEvletro chain, replaces Root/SplashScreenPath with a SplashScreens list holding one
 * SplashScreen per language: pl-PL, en-US and de-DE. Each entry points at its movie under Movies.
 * The list is appended at the end of Root rather than where the old element stood.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(2)]
    public class Update0002 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXmlDocument();

                var splashNode = doc["Root"]["SplashScreenPath"];
                // SplashScreenPath must exist as a direct child of Root, because that is where
                // doc["Root"] looked for it.
                doc.DocumentElement.RemoveChild(splashNode);

                var splashScreensNode = doc.CreateElement("SplashScreens");
                splashScreensNode.AppendChild(CreateSplashScreen(doc, "pl-PL", @"Movies\main_pl_small.mov"));
                splashScreensNode.AppendChild(CreateSplashScreen(doc, "en-US", @"Movies\main_en_small.mov"));
                splashScreensNode.AppendChild(CreateSplashScreen(doc, "de-DE", @"Movies\main_de_small.mov"));

                doc["Root"].AppendChild(splashScreensNode);

                Singleton<Configuration>.Instance.Save(doc);
            }
        }

        /// <summary>
        /// Builds a SplashScreen element with Language and Path children. It is created in the
        /// given document so it can be appended there.
        /// </summary>
        private XmlElement CreateSplashScreen(XmlDocument document, string language, string path)
        {
            var splashScreenNode = document.CreateElement("SplashScreen");

            var languagenNode = document.CreateElement("Language");
            languagenNode.InnerText = language;
            splashScreenNode.AppendChild(languagenNode);

            var pathNode = document.CreateElement("Path");
            pathNode.InnerText = path;
            splashScreenNode.AppendChild(pathNode);

            return splashScreenNode;
        }

    }
}
