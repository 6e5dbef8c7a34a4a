/*
 * Container handler with a single registered child handler for the given item name.
 */
namespace Core.Import
{
	public class SimpleItemsHandler : BaseNodeHandler 
	{
		public SimpleItemsHandler(string itemNodeName, INodeHandler itemHandler) 
		{
			RegisterNodeHandler(itemNodeName, itemHandler);
		}
	}
}
