/*
 * Applies patch files to a configuration source in memory, at every start, before the program reads
 * it; the configuration file itself is never rewritten. The files matching productType (for example
 * "*.ModifyConfig" or "*.ModifyDevice") are applied in name order. Each file is an XML document whose
 * elements are operations on the nodes that their xpath attribute selects:
 *
 *   <Modifications>
 *     <Set xpath="/Config/CashRegisterConnection/Port">8081</Set>
 *     <Set xpath="/Config/Plugins/Plugin[@assembly='SelfCheckout.GarvoTix']/@enabled">false</Set>
 *     <Add xpath="/Config/Plugins"><Plugin assembly="SelfCheckout.Plugins.StatusReport" enabled="true" /></Add>
 *     <Remove xpath="/Config/IdlenessDetector" />
 *   </Modifications>
 *
 * Set replaces an element's content (text or elements) or an attribute's value, Add appends its
 * content to each selected element, Remove deletes the selected nodes. A file applies whole or not at
 * all: if it cannot be read, names an unknown operation or an xpath that selects nothing, the source
 * stays as it was and the file is renamed to end with badFileSuffix, so it is not tried again.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Core.Configuration.Memory;

namespace Core.Configuration
{
    public class ModifyConfig
    {
        private readonly XmlDocumentFileConfigSource source;
        private readonly string productType;
        private readonly string badFileSuffix;

        public ModifyConfig(XmlDocumentFileConfigSource source, string productType, string badFileSuffix)
        {
            this.source = source;
            this.productType = productType;
            this.badFileSuffix = badFileSuffix;
        }

        public void FindAndExecuteModifications(string path, SearchOption searchOption)
        {
            foreach (string file in Directory.GetFiles(path, productType, searchOption).OrderBy(f => f, StringComparer.Ordinal))
            {
                try
                {
                    source.Document = Apply(source.Document, file);
                }
                catch (Exception)
                {
                    string badFile = Path.ChangeExtension(file, null) + badFileSuffix;
                    File.Delete(badFile);
                    File.Move(file, badFile);
                }
            }
        }

        private static XmlDocument Apply(XmlDocument document, string file)
        {
            var modifications = new XmlDocument();
            modifications.Load(file);

            var result = (XmlDocument)document.Clone();
            foreach (XmlElement operation in modifications.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var targets = result.SelectNodes(operation.GetAttribute("xpath")).Cast<XmlNode>().ToList();
                if (targets.Count == 0)
                {
                    throw new InvalidOperationException(string.Format("'{0}' selects nothing.", operation.GetAttribute("xpath")));
                }

                foreach (XmlNode target in targets)
                {
                    switch (operation.Name)
                    {
                        case "Set":
                            if (target is XmlAttribute)
                            {
                                target.Value = operation.InnerText;
                            }
                            else
                            {
                                target.InnerXml = operation.InnerXml;
                            }

                            break;
                        case "Add":
                            XmlDocumentFragment content = result.CreateDocumentFragment();
                            content.InnerXml = operation.InnerXml;
                            target.AppendChild(content);
                            break;
                        case "Remove":
                            if (target is XmlAttribute attribute)
                            {
                                attribute.OwnerElement.RemoveAttributeNode(attribute);
                            }
                            else
                            {
                                target.ParentNode.RemoveChild(target);
                            }

                            break;
                        default:
                            throw new InvalidOperationException(string.Format("Unknown modification '{0}'.", operation.Name));
                    }
                }
            }

            return result;
        }
    }
}
