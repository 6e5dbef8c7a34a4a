/*
 * For the Solvonor chain, moves pager settings from Config.xml into Devices.xml. The Pager element
 * is cut from the configuration, together with a directly preceding comment that mentions pager. A
 * ComAttendantNotifierDevice entry in Devices.xml is replaced by a pager device on its port that
 * carries the old Signals and SignalEventMappings. When that port exists, a beam device is also
 * added on a copy of it renamed to COM19. Both singletons must be initialised, and both documents
 * are saved at the end.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(103)]
    public class Update0103 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var configurationXml = Configuration.Instance.GetXDocument();
            var devicesXml = Devices.Instance.GetXDocument();

            var configurationRoot = configurationXml.Root;
            var devicesRoot = devicesXml.Root;
            if (configurationRoot == null || devicesRoot == null)
            {
                return;
            }

            // Signals and mappings are captured before Pager is detached, because afterwards they
            // can only be reached through these variables.
            var pagerElement = configurationRoot.XPathSelectElement("Pager");
            XElement signalsElement = null;
            XElement signalEventMappingsElement = null;
            if (pagerElement != null)
            {
                signalsElement = pagerElement.XPathSelectElement("Signals");
                signalEventMappingsElement = pagerElement.XPathSelectElement("SignalEventMappings");

                XNode previousElement = pagerElement.PreviousNode;
                // A comment immediately before Pager counts as its label and is removed too if its
                // text mentions pager in any letter case.
                if (previousElement != null && previousElement.NodeType == XmlNodeType.Comment &&
                    previousElement.ToString().ToLower().Contains("pager"))
                {
                    pagerElement.PreviousNode.Remove();
                }

                pagerElement.Remove();
            }

            var dispenserNotifierElement = devicesRoot
                .XPathSelectElement(
                    "Device[@classname=\"SelfCheckout.Devices.Beams.ComAttendantNotifierDevice\"]");
            if (dispenserNotifierElement != null)
            {
                // The removed device is still intact in memory, so its Port child can still be
                // read below.
                dispenserNotifierElement.Remove();
                var portElement = dispenserNotifierElement.XPathSelectElement("Port");
                if (portElement != null)
                {
                    // The copy constructor gives the beam its own Port element, so setting
                    // PortName to COM19 leaves the port used by the pager unchanged.
                    var newRosmannTotemPort = new XElement(portElement);
                    newRosmannTotemPort.XPathSelectElement("PortName")?.SetValue("COM19");

                    devicesRoot.Add(new XElement("Device",
                        new XAttribute("classname", "SelfCheckout.Devices.Beams.Beam"),
                        new XAttribute("assembly", "SelfCheckout.Devices"),
                        new XAttribute("enabled", "true"),
                        new XElement("Driver",
                            new XAttribute("classname", "SelfCheckout.Drivers.Beams.RossTotemBeamDriver"),
                            new XAttribute("assembly", "SelfCheckout.Drivers.Beams"),
                            newRosmannTotemPort
                        )
                    ));
                }

                // Null parts are skipped by the XElement constructor. Parts still attached to
                // their detached parents are added as copies, so Port, Signals and mappings keep
                // their content. The pager is added even when the old device had no Port.
                devicesRoot.Add(new XElement("Device",
                    new XAttribute("classname", "SelfCheckout.Devices.Pagers.Pager"),
                    new XAttribute("assembly", "SelfCheckout.Devices"),
                    new XAttribute("enabled", "true"),
                    new XElement("Driver",
                        new XAttribute("classname", "SelfCheckout.Drivers.Others.Pagers.SolvonorPager"),
                        new XAttribute("assembly", "SelfCheckout.Drivers.Others"),
                        portElement
                    ),
                    signalsElement,
                    signalEventMappingsElement
                ));
            }

            // Devices is saved before Configuration, and each is written to disk only if it was
            // loaded from a path. Non-Solvonor runs return earlier and save nothing.
            Devices.Instance.Save(devicesXml);
            Configuration.Instance.Save(configurationXml);
        }
    }
}
