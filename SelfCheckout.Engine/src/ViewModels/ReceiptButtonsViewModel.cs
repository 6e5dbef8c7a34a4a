/*
 * Builds the receipt screen's command menu from the layout configuration and tells whether the
 * flow configuration hides it. The constructor walks the CustomerCommands element of the
 * ReceiptView layout and asks the factory for a command for each child, matched against the
 * injected commands.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Configuration;
using Core.Types;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.ViewModels.CustomerCommands;
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Presentation model of a commands menu.
    /// </summary>
    public class ReceiptButtonsViewModel : Screen
    {
        public ReceiptButtonsViewModel([NotNull] IEnumerable<CustomerCommand> customerCommands)
        {
            var commands = new List<CustomerCommand>();
            var buttons = Singleton<LayoutConfiguration>.Instance.GetByXPath("Layout[@id=\"ReceiptView\"]/CustomerCommands");

            // With no such element Commands starts empty; children the factory answers with null
            // are skipped, and the rest keep their layout order.
            buttons?.Elements().ToList().ForEach(c =>
            {
                var bvm = CustomerCommandViewModelFactory.Create(c, customerCommands);
                if (bvm != null)
                    commands.Add(bvm);
            });

            Commands = new ObservableCollection<CustomerCommand>(commands);
        }

        /// <summary>
        /// Gets the commands.
        /// </summary>
        /// <value>
        /// The commands.
        /// </value>
        public ObservableCollection<CustomerCommand> Commands { get; set; }

        public bool HideCommands
        {
            get
            {
                var hideCommands = false;
                // Yields true only when Flow/HideCommands exists and its text parses as true; a
                // missing node or text that bool.TryParse rejects gives false.
                return Config.Root.HasNode("Flow")
                       && Config.Root["Flow"].HasNode("HideCommands")
                       && bool.TryParse(Config.Root["Flow"]["HideCommands"].GetString(), out hideCommands)
                       && hideCommands;
            }
        }
    }
}
