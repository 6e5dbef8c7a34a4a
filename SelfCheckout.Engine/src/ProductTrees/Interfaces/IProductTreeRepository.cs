/*
 * Gives the default product tree root, or a tree looked up by name.
 */
namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IProductTreeRepository
    {
        IProductTreeItem GetDefaultProductTree();

        IProductTreeItem GetNamedProductTree(string name);
    }
}
