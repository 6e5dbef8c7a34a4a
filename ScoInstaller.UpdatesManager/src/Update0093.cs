/*
 * Moves settings from the old security-scale plugin and its scale and light-pole REST devices into
 * a new plugin entry whose assembly attribute is SelfCheckout.GarvoTix. It runs only when the old
 * SelfCheckout.SecurityScale plugin is configured and the
 * SelfCheckout.SecurityScale.UniversalController plugin is not. Values are read from the old
 * device nodes through two adapter classes, which supply defaults for missing elements. The old
 * devices are deleted from the devices document, which is saved first. The new plugin is then
 * added to the configuration, which is saved last.
 */
using System;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(93)]
    public class Update0093 : IUpdate
    {
        #region ConfigurationAdapters

        /// <summary>
        /// Reads scale settings from a removed device node. Each property returns the text of one
        /// child element, or a fixed default string when that child is missing; for example, a node
        /// without ScoaadMaxWeight yields "30000". The Scoaad-prefixed source names are written
        /// under unprefixed names in Execute.
        /// </summary>
        private class ScaleConfigurationAdapter
        {
            private readonly XElement node;

            public string RestServiceUrl => node?.Element("ScoaadRestServiceUrl")?.Value ??
                                            "http://localhost:8080/api/SecureScale";

            public string RestServiceConnectionTries => node?.Element("ScoaadRestServiceConnectionTries")?.Value ?? "3";

            public string TimeoutToCheckForResponse => node?.Element("TimeoutToCheckForResponse")?.Value ?? "7000";

            public string MaxWeight => node?.Element("ScoaadMaxWeight")?.Value ?? "30000";

            public string MaxWeightWarning => node?.Element("ScoaadMaxWeightWarning")?.Value ?? "25000";

            public string GlobalTolerance => node?.Element("ScoaadGlobalTolerance")?.Value ?? "30";

            public string InitialThreshold => node?.Element("ScoaadInitialThreshold")?.Value ?? "30";

            /// <summary>
            /// TimeoutToCheckForNonWeighted is the only scale setting written to the new
            /// SecurityScale node that has no matching property in LightPoleConfigurationAdapter.
            /// </summary>
            public string TimeoutToCheckForNonWeighted => node?.Element("TimeoutToCheckForNonWeighted")?.Value ?? "1000";

            public ScaleConfigurationAdapter(XElement node) => this.node = node;
        }

        /// <summary>
        /// Same pattern as ScaleConfigurationAdapter. Here the device name comes from the Provides
        /// child, with "no-name" as the default, and the response timeout defaults to "1000", not
        /// the scale's "7000".
        /// </summary>
        private class LightPoleConfigurationAdapter
        {
            private readonly XElement node;

            public string DeviceName => node?.Element("Provides")?.Value ?? "no-name";

            public string RestServiceUrl => node?.Element("ScoaadRestServiceUrl")?.Value ??
                                            "http://localhost:8080/api/Light";

            public string RestServiceConnectionTries => node?.Element("ScoaadRestServiceConnectionTries")?.Value ?? "3";

            public string TimeoutToCheckForResponse => node?.Element("TimeoutToCheckForResponse")?.Value ?? "1000";

            public LightPoleConfigurationAdapter(XElement node) => this.node = node;
        }

        #endregion

        public void Execute(UpdateContext context)
        {
            var config = Configuration.Instance.GetXDocument();
            var plugins = config.Root?.XPathSelectElement("//Plugins");
            if (plugins != null)
            {
                var securityScalePluginNode = plugins.XPathSelectElement("Plugin[@assembly=\"SelfCheckout.SecurityScale\"]");
                var isNewScoaadAdapterPluginInstalled =
                    plugins.XPathSelectElement("Plugin[@assembly=\"SelfCheckout.SecurityScale.UniversalController\"]") != null;
                // Both checks are needed: without the old plugin there is nothing to migrate, and
                // with the UniversalController plugin present the migration is skipped.
                if (securityScalePluginNode != null && !isNewScoaadAdapterPluginInstalled)
                {
                    securityScalePluginNode.Element("ProbeIntervalForWeightChange")?.Remove();

                    var behaviorsNode = securityScalePluginNode.Element("Behaviors");
                    behaviorsNode?.Remove();
                    var handleNonWeightingItem = behaviorsNode?.XPathSelectElement("CheckItem/HandleNonWeightingItem");
                    // The XPath query runs on the detached Behaviors tree. HandleNonWeightingItem
                    // is then detached from its CheckItem parent and added directly to the old
                    // plugin node, so it is not carried into the new plugin.
                    handleNonWeightingItem?.Remove();
                    if (handleNonWeightingItem != null)
                    {
                        securityScalePluginNode.Add(handleNonWeightingItem);
                    }

                    var enabledStatus = securityScalePluginNode.Attribute("enabled")?.Value;

                    var devicesDocument = Devices.Instance.GetXDocument();
                    var devicesRoot = devicesDocument.Root;
                    var oldScaleDeviceNode =
                        devicesRoot?.XPathSelectElement("Device[@classname=\"SelfCheckout.Devices.SecurityScales.SecurityScalePelvitiaRestDevice\"]");
                    var oldLightPoleDeviceNode =
                        devicesRoot?.XPathSelectElement("Device[@classname=\"SelfCheckout.Devices.Beams.BeamPelvitiaRestDevice\"]");
                    // Removed nodes keep their child elements, so the adapters below can still
                    // read them after the devices document is saved without them.
                    oldScaleDeviceNode?.Remove();
                    oldLightPoleDeviceNode?.Remove();
                    Devices.Instance.Save(devicesDocument);

                    XElement scaleConfigNode = null;
                    if (oldScaleDeviceNode != null)
                    {
                        var scaleConfigAdapter = new ScaleConfigurationAdapter(oldScaleDeviceNode);
                        // The new SecurityScale node is always written with Enabled set to "true",
                        // whatever the removed device held, followed by the eight adapter values
                        // in this order.
                        scaleConfigNode = new XElement("SecurityScale",
                            new XElement("Enabled", "true"),
                            new XElement("RestServiceUrl", scaleConfigAdapter.RestServiceUrl),
                            new XElement("RestServiceConnectionTries", scaleConfigAdapter.RestServiceConnectionTries),
                            new XElement("TimeoutToCheckForResponse", scaleConfigAdapter.TimeoutToCheckForResponse),
                            new XElement("TimeoutToCheckForNonWeighted", scaleConfigAdapter.TimeoutToCheckForNonWeighted),
                            new XElement("MaxWeight", scaleConfigAdapter.MaxWeight),
                            new XElement("MaxWeightWarning", scaleConfigAdapter.MaxWeightWarning),
                            new XElement("GlobalTolerance", scaleConfigAdapter.GlobalTolerance),
                            new XElement("InitialThreshold", scaleConfigAdapter.InitialThreshold)
                            );
                    }

                    // Stays null when no old light-pole device was found; XElement ignores null
                    // content, so SCOaaD then holds only SecurityScale, or nothing at all.
                    XElement lightPoleConfigNode = null;
                    if (oldLightPoleDeviceNode != null)
                    {
                        var lightPoleConfigAdapter = new LightPoleConfigurationAdapter(oldLightPoleDeviceNode);
                        lightPoleConfigNode = new XElement("LightPole",
                            new XElement("Enabled", "true"),
                            new XElement("DeviceName", lightPoleConfigAdapter.DeviceName),
                            new XElement("RestServiceUrl", lightPoleConfigAdapter.RestServiceUrl),
                            new XElement("RestServiceConnectionTries", lightPoleConfigAdapter.RestServiceConnectionTries),
                            new XElement("TimeoutToCheckForResponse", lightPoleConfigAdapter.TimeoutToCheckForResponse)
                        );
                    }

                    plugins.Add(
                        new XElement("Plugin",
                            new XAttribute("assembly", "SelfCheckout.GarvoTix"),
                            new XAttribute("enabled", enabledStatus ?? "true"),
                            new XElement("SCOaaD",
                                scaleConfigNode,
                                lightPoleConfigNode),
                            behaviorsNode
                        )
                    );
                }
            }

            Configuration.Instance.Save(config);
        }
    }
}
