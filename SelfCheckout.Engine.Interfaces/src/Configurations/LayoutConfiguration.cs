/*
 * Holds one layout XML document for XPath lookups. Initialize must run first, because GetByXPath
 * null-checks only Root. Once initialized, it returns the first matching element, or null.
 */
using System.Xml.Linq;
using System.Xml.XPath;

using Core.Types;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public class LayoutConfiguration : Singleton<LayoutConfiguration>
   {
      private XDocument layout;

      public void Initialize(XDocument layoutDocument)
      {
         layout = layoutDocument;
      }

      public XElement GetByXPath([NotNull]string xPath)
      {
         return layout.Root?.XPathSelectElement(xPath);
      }

      private LayoutConfiguration()
      {
      }
   }
}
