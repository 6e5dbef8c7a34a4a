namespace SelfCheckout.Engine.ProductTree.Interfaces
{
    /// <summary>
    /// Defines interface for class containing product tree.
    /// </summary>
    public interface IProductTreeRepository
    {
        /// <summary>
        /// Gets the default product tree.
        /// </summary>
        /// <returns><see cref="IProductTree"/> with default product tree</returns>
        IProductTree GetDefaultProductTree();

        /// <summary>
        /// Gets the product tree by name.
        /// </summary>
        /// <param name="name">The tree name</param>
        /// <returns><see cref="IProductTree"/> with chosen name</returns>
        IProductTree GetNamedProductTree(string name);
        }
}
