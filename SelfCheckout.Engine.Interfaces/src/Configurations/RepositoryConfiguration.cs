/*
 * Holds the repository XML for XPath lookups. Initialize must be called before GetByXPath, which
 * otherwise dereferences a null document. A document with no root gives null.
 */
using System.Xml.Linq;
using System.Xml.XPath;

using Core.Types;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public class RepositoryConfiguration : Singleton<RepositoryConfiguration>
   {
      private XDocument repository;

      public void Initialize(XDocument repositoryDocument)
      {
         repository = repositoryDocument;
      }

      public XElement GetByXPath([NotNull]string xPath)
      {
         return repository.Root?.XPathSelectElement(xPath);
      }

      private RepositoryConfiguration()
      {
      }
   }
}
