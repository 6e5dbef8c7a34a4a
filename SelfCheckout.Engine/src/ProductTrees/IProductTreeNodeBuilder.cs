/*
 * Builds one node of a product tree: products, empty slots, return links and links to groups by id
 * land in this node. Adding a real or virtual group instead returns a builder for that group's own
 * children, so trees are built recursively.
 */
namespace SelfCheckout.Engine.ProductTrees
{
    internal interface IProductTreeNodeBuilder
    {
        /// <summary>
        /// Price is passed as a string, not a number.
        /// </summary>
        void AddProduct(string plu, string name, string image, string price, bool quantityRequired);

        void AddEmpty();

        IProductTreeNodeBuilder AddProductGroup(string groupId, string groupName, string groupImage, bool createReturnChildAutomatically);

        IProductTreeNodeBuilder AddVirtualProductGroup(string groupId, string groupName, string groupImage, bool createReturnChildAutomatically);

        void AddReturnLink(string name, string linkImage);

        void AddProductGroupLink(string linkName, string groupId, string linkImage);
    }
}
