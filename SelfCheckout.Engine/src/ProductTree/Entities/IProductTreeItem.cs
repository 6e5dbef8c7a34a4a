/*
 * Common shape of product tree entries: name, image string, WPF visibility.
 */
using System.Windows;

namespace SelfCheckout.Engine.ProductTree.Entities
{
	public interface IProductTreeItem
	{
		string Name { get; }
	    string Image { get; }
		Visibility Visible { get; }
	}
}
