/*
 * Replaces Flow/AllowCustomerVoidEntries with a CustomerVoidEntries element whose Mode holds the
 * old element's text, or "None" when the old element was missing. For the chain selected by
 * context.ChainNameHelper.IsSolvonor it also adds requirement and restriction blocks, parsed from
 * the two XML constants, to that element.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(94)]
    public class Update0094: IUpdate
    {
        /// <summary>
        /// Parsed on every run, so each Execute call gets its own new element tree.
        /// </summary>
        private const string CustomerVoidEntriesRequirementsNode = @"
			<Requirements>
				<Requirement>
					<Name>LoyaltyCardOnReceipt</Name>
					<Enabled>true</Enabled>
				</Requirement>
			</Requirements>";
        /// <summary>
        /// The two restrictions each carry one attribute value: 4000 for MaxValueAllowed and 3 for
        /// MaxCountAllowed.
        /// </summary>
        private const string CustomerVoidEntriesRestrictionsNode = @"
			<Restrictions>
				<Restriction>
					<Name>ReceiptPositionMaxValueAllowedWithoutAttendant</Name>
					<Enabled>true</Enabled>
					<Attributes>
						<Attribute>
							<AttrName>MaxValueAllowed</AttrName>
							<Value>4000</Value>
						</Attribute>
					</Attributes>
				</Restriction>
				<Restriction>
					<Name>ReceiptPositionMaxCountAllowedWithoutAttendant</Name>
					<Enabled>true</Enabled>
					<Attributes>
						<Attribute>
							<AttrName>MaxCountAllowed</AttrName>
							<Value>3</Value>
						</Attribute>
					</Attributes>
				</Restriction>
			</Restrictions>";
        
        public void Execute(UpdateContext context)
        {
            var config = Configuration.Instance.GetXDocument();
            var rootConfigNode = config.Root;

            if (rootConfigNode != null)
            {
                var flowConfig = rootConfigNode.XPathSelectElement("//Flow");
                if (flowConfig == null)
                {
                    rootConfigNode.Add(new XElement("Flow"));
                    flowConfig = rootConfigNode.XPathSelectElement("//Flow");
                }

                var oldCustomerVoidEntriesNode = flowConfig?.Element("AllowCustomerVoidEntries");
                // The old node is detached before the new element is built, but its Value can
                // still be read afterwards. For example,
                // <AllowCustomerVoidEntries>Always</AllowCustomerVoidEntries> becomes
                // <CustomerVoidEntries><Mode>Always</Mode></CustomerVoidEntries>.
                oldCustomerVoidEntriesNode?.Remove();
                flowConfig?
                    .Add(
                        new XElement("CustomerVoidEntries",
                            new XElement("Mode", oldCustomerVoidEntriesNode?.Value ?? "None"))
                    );

                if (!context.ChainNameHelper.IsSolvonor)
                {
                    return;
                }

                var customerVoidEntriesNode = rootConfigNode.XPathSelectElement("//Flow/CustomerVoidEntries");

                // Root is the Requirements element of the parsed document. Because it still has
                // that document as its parent, Add stores a copy of it.
                var requirementsNode = XDocument.Parse(CustomerVoidEntriesRequirementsNode).Root;
                var restrictionNode = XDocument.Parse(CustomerVoidEntriesRestrictionsNode).Root;
                customerVoidEntriesNode?
                    .Add(requirementsNode, restrictionNode);
            }

            Configuration.Instance.Save(config);
        }
    }
}
