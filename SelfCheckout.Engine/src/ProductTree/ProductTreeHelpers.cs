/*
 * Resolves the product tree location: the ProductTreePath setting if present, otherwise a
 * ProductTree folder under the application base directory.
 */
using System;
using System.IO;
using System.Text;
using Core.Configuration;

namespace SelfCheckout.Engine.ProductTree
{
    internal static class ProductTreeHelpers
    {
        public static string GetProductTreePath()
        {
            if(Config.Root.HasNode("ProductTreePath"))
            {
                return (Config.Root["ProductTreePath"] as ValueNode).GetString();
            }

            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProductTree");
        }
    }
}
