using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SelfCheckout.Engine.ViewModels.CustomerCommands
{
    /// <summary>
    /// Picks the customer command a layout button names by its id attribute (null when none has that Id).
    /// </summary>
    public static class CustomerCommandViewModelFactory
    {
        public static CustomerCommand Create(XElement button, IEnumerable<CustomerCommand> customerCommands)
        {
            var id = (string)button.Attribute("id");
            return customerCommands.FirstOrDefault(c => c.Id == id);
        }
    }
}
